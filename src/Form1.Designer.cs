using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WinFormsApp1
{
    partial class Form1
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.decisions_label = new System.Windows.Forms.Label();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.mutation_rate_label = new System.Windows.Forms.Label();
            this.trackBar2 = new System.Windows.Forms.TrackBar();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.button4 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar2)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 10;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(1700, 600);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(136, 19);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "Räuber Beute Modus";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(1700, 525);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(120, 30);
            this.button1.TabIndex = 1;
            this.button1.Text = "Start";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1700, 650);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 15);
            this.label1.TabIndex = 3;
            this.label1.Text = "X         Y";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1700, 680);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 15);
            this.label3.TabIndex = 6;
            this.label3.Text = "Mouse    X         Y";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(1700, 700);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(120, 120);
            this.button2.TabIndex = 7;
            this.button2.Text = "Pause";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(1765, 20);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(55, 30);
            this.button3.TabIndex = 8;
            this.button3.Text = "Exit";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // decisions_label
            // 
            this.decisions_label.AutoSize = true;
            this.decisions_label.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.decisions_label.Location = new System.Drawing.Point(1700, 360);
            this.decisions_label.Name = "decisions_label";
            this.decisions_label.Size = new System.Drawing.Size(34, 15);
            this.decisions_label.TabIndex = 9;
            this.decisions_label.Text = "Brain";
            // 
            // trackBar1
            // 
            this.trackBar1.BackColor = System.Drawing.Color.White;
            this.trackBar1.Cursor = System.Windows.Forms.Cursors.Default;
            this.trackBar1.Location = new System.Drawing.Point(1700, 870);
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(100, 45);
            this.trackBar1.TabIndex = 10;
            this.trackBar1.Value = 1;
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // mutation_rate_label
            // 
            this.mutation_rate_label.AutoSize = true;
            this.mutation_rate_label.Location = new System.Drawing.Point(1700, 900);
            this.mutation_rate_label.Name = "mutation_rate_label";
            this.mutation_rate_label.Size = new System.Drawing.Size(29, 15);
            this.mutation_rate_label.TabIndex = 11;
            this.mutation_rate_label.Text = "10%";
            // 
            // trackBar2
            // 
            this.trackBar2.Location = new System.Drawing.Point(1700, 920);
            this.trackBar2.Name = "trackBar2";
            this.trackBar2.Size = new System.Drawing.Size(100, 45);
            this.trackBar2.TabIndex = 12;
            this.trackBar2.Value = 1;
            this.trackBar2.Scroll += new System.EventHandler(this.trackBar2_Scroll);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1700, 948);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 15);
            this.label2.TabIndex = 13;
            this.label2.Text = "label2";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1700, 256);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 15);
            this.label4.TabIndex = 14;
            this.label4.Text = "hunters";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(1782, 256);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(30, 15);
            this.label5.TabIndex = 15;
            this.label5.Text = "prey";
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(1700, 20);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(55, 30);
            this.button4.TabIndex = 16;
            this.button4.Text = "Min";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1904, 1041);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.trackBar2);
            this.Controls.Add(this.mutation_rate_label);
            this.Controls.Add(this.trackBar1);
            this.Controls.Add(this.decisions_label);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.checkBox1);
            this.DoubleBuffered = true;
            this.Name = "Form1";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label decisions_label;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.Label mutation_rate_label;
        private System.Windows.Forms.TrackBar trackBar2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button button4;

        public static int cellSize = 4;
        public static int killer_cell_cooldown = 3000;
        public static int mutationrate = 10;
        public static int moverstrength = 5;
        public static int sensorrange = 10;
        static int foodamount = 1;
        public static int graphupdate = 125;

         public static bool hunterandprey = true;
        static bool paused = true;
        static int offset = 20;
        public static int Number_of_Celltypes = 3;

        public static int Number_of_Actions = 3;
       
        public static Point location = new Point();
    
        public static int[] default_green_decisions = new int[] { 0, 1, 0, 0, 0, 0, 0, 0 };
        public static int[] default_red_decisions = new int[] { 0, 0, 1, 0, 0, 0, 0, 0 };
        static bool selected = false;
        static bool display_dead = false;
        public static int furthest_x=0;
        public static int furthest_y=0;
        public static int furthest_negx=0;
        public static int furthest_negy=0;

        public static bool restart = false;
       

        //Organism-object skript
        class genes
        {
            public int cellcount;
            public bool hunter;
            public List<cell> cells = new List<cell>();
            public int[] decisions = new int[default_green_decisions.Length];

            public genes(List<cell> cells_list, int[] const_decisions, bool const_hunter)
            {
                cells = cells_list;
                cellcount = cells.Count + 1;
                hunter = const_hunter;
                decisions = const_decisions;
            }

        }
        //cells objekt
        class cell
        {
            public Point coordinates = new Point();
            public int celltype;
            public int cooldown;
            public cell(Point Point_object, int celltype_int)
            {
                coordinates = Point_object;
                celltype = celltype_int;

            }
        }


        //richtungen object skript
        class direction
        {
            public int intDirection;
            Random rnd = new Random();
            public direction(int const_intDirection)
            {
                intDirection = const_intDirection;
            }
            public void newdirection()
            {
                intDirection = (intDirection + rnd.Next(-1, 2) + 8) % 8;
            }
            public void dip() //Änderung von Richtung für Abprallen von anderen Organisms
            {
                intDirection = (intDirection + 4 + rnd.Next(-1, 2) + 8) % 8;
            }


        }
        //Der organism
        class organism
        {
            public genes code;
            public int lifespan;
            public int borndefence;
            public int cellcount;
            int fed;
            public int healthpoints;
            public direction heading;
            public int sizeBonus;
            public bool hunter;

            double movementcounter = 0;
            Random rnd = new Random();
            public int speedcells = 0;
            public Point position = new Point();

            List<int> sensorcells = new List<int>();
            List<int> killercells = new List<int>();
            //organism-object skript
            public organism(genes constgene, Point const_position)

            {
                code = constgene;
                cellcount = constgene.cellcount;
                lifespan = cellcount * 200 + rnd.Next(-100, 101);
                healthpoints = cellcount;
                heading = new direction(rnd.Next(0, 8));
                position = const_position;
                Form1.birthlist.Add(this);

                //GET info from genes

                //body soze:
                sizeBonus = cellcount / 4;

                //Speed
                for (int i = 0; i < code.cells.Count; i++)
                {
                    if (code.cells[i].celltype == 1)
                    {
                        speedcells++;
                    }
                }
                //er hunter?
                hunter = constgene.hunter;

                //Sensor- und killer- zellen counten
                for (int i = 0; i < code.cells.Count; i++)
                {
                    switch (code.cells[i].celltype) {
                        //2 sind sensors 
                        case 2:
                            sensorcells.Add(i);
                            break;
                        //3 sind killer
                        case 3:
                            killercells.Add(i);
                            break;
                    
                    }
                }

          



            }
            public void timepassed(int ID)
            {
                checkforothers(ID);
                //Essliste ist voll? Reproduktion und essliste löschen
                if (fed >= cellcount)
                {
                    reproduce();
                    fed = 0;
                }

                //laufen
                double moveoperator = (100 / cellcount) * speedcells + 10;

                movementcounter = movementcounter + moveoperator;
                if (movementcounter >= 300)
                {
                    //löschen im Koord-Arra, damit man sich bewegen kann                        
                    if (hunter)
                    {
                        if (Form1.red_Foodscreen[position.X, position.Y] == 2)
                        {
                            fed++;
                            Form1.red_Foodscreen[position.X, position.Y] = 0;
                        }
                    }
                    else if (Form1.green_Foodscreen[position.X, position.Y] == 1)
                    {
                        fed++;
                        Form1.green_Foodscreen[position.X, position.Y] = 0;
                    }
                    Form1.Screen[position.X, position.Y] = 0;
                    Form1.organism_screen[position.X, position.Y] = 0;
                    //löschen im Koord-Arra, dafür körperzellen
                    foreach (cell body in code.cells)
                    {                      
                        int bodycell_positionX = position.X + body.coordinates.X;
                        int bodycell_positionY = position.Y + body.coordinates.Y;
                        if (bodycell_positionX < Form1.Screen.GetLength(0) && bodycell_positionY < Form1.Screen.GetLength(1)
                    && bodycell_positionX >= 0 && bodycell_positionY >= 0)
                        {
                            if (hunter)
                            {
                                if (Form1.red_Foodscreen[bodycell_positionX, bodycell_positionY] == 2)
                                {
                                    fed++;
                                    Form1.red_Foodscreen[bodycell_positionX, bodycell_positionY] = 0;
                                }
                            }
                            else if (Form1.green_Foodscreen[bodycell_positionX, bodycell_positionY] == 1)
                            {
                                fed++;
                                Form1.green_Foodscreen[bodycell_positionX, bodycell_positionY] = 0;
                            }
                            Form1.Screen[bodycell_positionX, bodycell_positionY] = 0;
                            Form1.organism_screen[bodycell_positionX, bodycell_positionY] = 0;


                        }

                    }
                    movementcounter = movementcounter - 300;
                    //Richtung ändern
                    heading = look(ID);
                    //am Rand? Dann von Rand weg:
                    if (position.X <= 0) { heading = new direction(2); }
                    else if (position.Y <= 0) { heading = new direction(4); }
                    else if (position.X >= Form1.width - 1) { heading = new direction(6); }
                    else if (position.Y >= Form1.height - 1) { heading = new direction(0); }
                    //Bewegung

                    move(translate(heading));
                }
                lifespan--;
                borndefence++;

                if (lifespan == 0 || healthpoints <= 0)
                {
                    die(ID);
                }

            }
            public void render(int ID)
            {



                Form1.organism_screen[position.X, position.Y] = ID + 1;

                //Farbe unter mittelpunkt ändern
                if (hunter == true)
                {
                    Form1.Screen[position.X, position.Y] = 4;
                }
                else
                {
                    Form1.Screen[position.X, position.Y] = 3;
                }



                for (int i = 0; i < code.cells.Count; i++)
                {

                    int bodycell_positionX = position.X + code.cells[i].coordinates.X;
                    int bodycell_positionY = position.Y + code.cells[i].coordinates.Y;
                    if (bodycell_positionX < Form1.Screen.GetLength(0) && bodycell_positionX >= 0 && bodycell_positionY >= 0
                            && bodycell_positionY < Form1.Screen.GetLength(1))
                    {
                        Form1.organism_screen[bodycell_positionX, bodycell_positionY] = ID + 1;
                        Form1.Screen[bodycell_positionX, bodycell_positionY] = code.cells[i].celltype + 4;
                    }//<------------Bounderies
                }

            }
            public direction look(int ID)
            {
                bool rndheading = true;
                direction searchingdirection = heading;
                for (int j = 0; j < sensorcells.Count; j++)
                {
                    Point searcher = new Point(position.X + code.cells[sensorcells[j]].coordinates.X, position.Y + code.cells[sensorcells[j]].coordinates.Y); //Mittelpunkt des Suchens
                    for (int i = 0; i < Form1.sensorrange; i++)//for i<rangenumber
                    {

                        searcher = new Point(searcher.X + translate(heading).X, searcher.Y + translate(heading).Y);

                        if (searcher.X < Form1.width && searcher.X >= 0 && searcher.Y < Form1.height && searcher.Y >= 0 && Form1.organism_screen[searcher.X, searcher.Y] != ID + 1)
                        {
                            int temp = Form1.Screen[searcher.X, searcher.Y];
                            if (code.decisions[temp] == 2 || code.decisions[Form1.red_Foodscreen[searcher.X, searcher.Y]] == 2 || code.decisions[Form1.green_Foodscreen[searcher.X, searcher.Y]] == 2)
                            {
                                searchingdirection.dip();
                                return searchingdirection;
                            }
                            else if (code.decisions[temp] == 1 || code.decisions[Form1.red_Foodscreen[searcher.X, searcher.Y]] == 1 || code.decisions[Form1.green_Foodscreen[searcher.X, searcher.Y]] == 1)
                            {
                                rndheading = false;
                                break;

                            }
                            else if (code.decisions[temp] == 3 || code.decisions[Form1.red_Foodscreen[searcher.X, searcher.Y]] == 3 || code.decisions[Form1.green_Foodscreen[searcher.X, searcher.Y]] == 3)
                            {
                                position.X = searcher.X;
                                position.Y = searcher.Y;
                                break;

                            }


                        }

                    }

                }
                if (rndheading == true)
                {
                    searchingdirection.newdirection();
                }
                return searchingdirection;
            }
            public void checkforothers(int ID)
            {
                for (int i = 0; i < killercells.Count; i++)
                {
                    //Cooldown checken
                    if (code.cells[killercells[i]].cooldown != 0)
                    {
                        code.cells[killercells[i]].cooldown--;
                    }

                    for (int x = -1; x < 2; x++)
                    {
                        for (int y = -1; y < 2; y++)
                        {
                            int killercell_positionX = position.X + code.cells[killercells[i]].coordinates.X + x;
                            int killercell_positionY = position.Y + code.cells[killercells[i]].coordinates.Y + y;
                            if (killercell_positionX < Form1.width &&
                        killercell_positionX >= 0 &&
                      killercell_positionY < Form1.height
                        && killercell_positionY >= 0)
                            {

                                if (Form1.organism_screen[killercell_positionX, killercell_positionY] != 0 && Form1.organism_screen[killercell_positionX, killercell_positionY] != ID + 1 &&
                               Form1.Life[Form1.organism_screen[killercell_positionX, killercell_positionY] - 1].borndefence > 100 && borndefence > 100 && code.cells[killercells[i]].cooldown == 0)
                                {
                                    //Cooldown ändern
                                    code.cells[killercells[i]].cooldown = Form1.killer_cell_cooldown / Form1.theForm.timer1.Interval;
                                    Form1.Life[Form1.organism_screen[killercell_positionX, killercell_positionY] - 1].gethit(cellcount);
                                }
                            }
                        }
                    }
                }
            }
            public void gethit(int damage)
            {

                if (borndefence > 100)
                    healthpoints = healthpoints - damage;

            }

            public void die(int ID)
            {
                Form1.deathlist.Add(ID);

                //Körper als mittelkörper aktualisieren
                if (Form1.hunterandprey)
                {
                    Form1.red_Foodscreen[position.X, position.Y] = 2;
                }
                else
                { Form1.green_Foodscreen[position.X, position.Y] = 1; }
                Form1.Screen[position.X, position.Y] = 0;
                Form1.organism_screen[position.X, position.Y] = 0;

                //Körper als essen aktualisieren
                foreach (cell body in code.cells)
                {                       
                    int bodycell_positionX = body.coordinates.X + position.X;
                    int bodycell_positionY = body.coordinates.Y + position.Y;
                    if (bodycell_positionX < Form1.width && bodycell_positionX >= 0 && bodycell_positionY < Form1.height && bodycell_positionY >= 0)
                    {
                        if (Form1.hunterandprey)
                        {
                            Form1.red_Foodscreen[bodycell_positionX, bodycell_positionY] = 2;
                        }
                        else
                        { Form1.green_Foodscreen[bodycell_positionX, bodycell_positionY] = 1; }
                        Form1.Screen[bodycell_positionX, bodycell_positionY] = 0;
                        Form1.organism_screen[bodycell_positionX, bodycell_positionY] = 0;

                    }

                }

            }

            public void reproduce()
            {
                if (rnd.Next(1, 101) <= Form1.mutationrate)
                {
                    mutate();
                }
                else
                {
                    List<cell> copy_cells = new List<cell>(from cell in code.cells select new cell(cell.coordinates, cell.celltype));
                    genes copy_genes = new genes(copy_cells, code.decisions, hunter);
                    organism copy_organism = new organism(copy_genes, position);
                }

            }



            public void mutate()
            {

                Random rnd = new Random();
                int mutationtype;

                //Alle mutationstypen:
                if (Form1.hunterandprey) { mutationtype = rnd.Next(0, 4); } //Switchtaste
                else
                { mutationtype = rnd.Next(0, 3); }
                switch (mutationtype)
                {
                    case 0: //Cell lose
                        if (code.cells.Count > 0)
                        { mutatelosecell(); }
                        break;
                    case 1: //Cell add
                        mutateaddcell();
                        break;
                    case 2://brain alter
                        brainalter();
                        break;
                    case 3://sensoradd
                        addswitchedtaste();
                        break;

                }

            }
            public void mutatelosecell()
            {
                Random rnd = new Random();

                List<cell> new_genelist = new List<cell>(from cell in code.cells select new cell(cell.coordinates, cell.celltype));
                int losecell_ID = rnd.Next(0, code.cells.Count);
                new_genelist.Remove(new_genelist[losecell_ID]);

                genes new_genes = new genes(new_genelist, code.decisions, hunter);
                organism new_Organism = new organism(new_genes, position);


            }
            public void mutateaddcell()
            {
                Random rnd = new Random();
                bool search = false;

                Point new_cell_coordinates = new Point();
                int new_cell_relatedX = 0;
                int new_cell_relatedY = 0;
                do
                {
                    while ((new_cell_relatedX == new_cell_relatedY && new_cell_relatedY == 0) | search == true)
                    {
                        search = false;
                        new_cell_relatedX = rnd.Next(-1, 2);
                        new_cell_relatedY = rnd.Next(-1, 2);
                    }

                    //Koordinaten zu Basis- oder Arraypunkt:
                    int pick_cell = rnd.Next(0, code.cellcount);

                    if (pick_cell == 0)
                    {
                        new_cell_coordinates = new Point(new_cell_relatedX, new_cell_relatedY);
                    }
                    else
                    {
                        new_cell_coordinates = new Point(code.cells[pick_cell - 1].coordinates.X + new_cell_relatedX, code.cells[pick_cell - 1].coordinates.Y + new_cell_relatedY);
                    }
                    search = false;
                    foreach (cell body in code.cells)
                    {
                        if (new_cell_coordinates == body.coordinates || new_cell_coordinates == new Point(0, 0))
                        {
                            search = true;
                            break;
                        }
                    }

                } while (search);


                int new_cell_type = rnd.Next(0, Form1.Number_of_Celltypes) + 1;

                cell new_cell = new cell(new_cell_coordinates, new_cell_type);
                List<cell> new_gene_cellslist = new List<cell>(from cell in code.cells select new cell(cell.coordinates, cell.celltype)); //genecopy erstellen, weil bei der introduction später schleife durch genecopy geht
                new_gene_cellslist.Add(new_cell);

                genes new_genes = new genes(new_gene_cellslist, code.decisions, hunter);
                organism new_Organism = new organism(new_genes, position);


            }

            public void addswitchedtaste()
            {
                //Umdrehung ded Tastenbefehle
                int[] switchtaste = code.decisions.ToArray();
                if (hunter)
                {
                    switchtaste[1] = 1;
                    switchtaste[2] = 0;
                }
                else
                {
                    switchtaste[1] = 0;
                    switchtaste[2] = 1;
                }


                List<cell> new_gene_cellslist = new List<cell>(from cell in code.cells select new cell(cell.coordinates, cell.celltype)); //genecopy erstellen, weil bei der introduction später schleife durch genecopy geht

                genes new_genes = new genes(new_gene_cellslist, switchtaste, !hunter);
                organism new_Organism = new organism(new_genes, position);
            }
            public void brainalter()
            {
                //Copy Decisions
                int[] changedecisions = code.decisions.ToArray();

                //change a decision:
                Random rnd = new Random();
                int brainpart = rnd.Next(0, default_green_decisions.Length);
                int actionpoint = rnd.Next(0, Form1.Number_of_Actions);
                changedecisions[brainpart] = actionpoint;

                //Copy Cells
                List<cell> copy_cells = new List<cell>(from cell in code.cells select new cell(cell.coordinates, cell.celltype));

                //genes
                genes copy_genes = new genes(copy_cells, changedecisions, hunter);

                organism copy_organism = new organism(copy_genes, position);

            }
            public void move(Point pointdirection)
            {            
                    position.X = position.X + pointdirection.X;
                    position.Y = position.Y + pointdirection.Y;           
            }
            public static Point translate(direction heading)
            {
                Point pointdirection = new Point(0, 0);
                switch (heading.intDirection)
                {
                    case 0:
                        pointdirection.Y--;
                        break;
                    case 1:
                        pointdirection.X++;
                        pointdirection.Y--;
                        break;
                    case 2:
                        pointdirection.X++;
                        break;
                    case 3:
                        pointdirection.X++;
                        pointdirection.Y++;
                        break;
                    case 4:
                        pointdirection.Y++;
                        break;
                    case 5:
                        pointdirection.X--;
                        pointdirection.Y++;
                        break;
                    case 6:
                        pointdirection.X--;
                        break;
                    case 7:
                        pointdirection.X--;
                        pointdirection.Y--;
                        break;
                }
                return pointdirection;
            }

        }


        //Food-object skript
        class food
        {
            public Point location = new Point();
            public food(Point const_location)
            {
                location = const_location;
            }

        }

        public Form1()
        {
            theForm = this;
            InitializeComponent();

            this.FormBorderStyle = FormBorderStyle.None;           
            this.WindowState = FormWindowState.Maximized;

        }

        static List<organism> Life = new List<organism>();
        static List<organism> birthlist = new List<organism>();
        static List<int> deathlist = new List<int>();
        static private organism display_organism;
        static List<int> hunters = new List<int>();
        static List<int> preys = new List<int>();



        public static int window_width;
        public static int window_height;
        public static int height;
        public static int width;
        public static int graphcounter=1000;
        public static int currenthunters;
        public static int currentpreys;
   

        Random rnd = new Random();

        private static int[,] Screen = new int[width, height];

        private static int[,] organism_screen = new int[width, height];

        private static int[,] green_Foodscreen = new int[width, height];
        private static int[,] red_Foodscreen = new int[width, height];
        private static Form1 theForm;



        private void Form1_Load(object sender, EventArgs e)
        {
        

            window_height = (this.Height) - 2 * offset;
            window_width = (this.Width) - (offset + 300);
            width = window_width / cellSize;
            height = window_height / cellSize;

            Screen = new int[width, height];
            organism_screen = new int[width, height];
            green_Foodscreen = new int[width, height];
            red_Foodscreen = new int[width, height];

            label4.Location = new Point(window_width + offset + 80, 260);
            label5.Location = new Point(window_width + offset + 160, 260);
            decisions_label.Location = new Point(window_width + offset + 80, 360);         
            int buttonprefix = this.Height / 2;
            button1.Location = new Point(window_width + offset + 80, buttonprefix - 10);
            checkBox1.Location = new Point(window_width + offset + 80, buttonprefix + 60);
            button2.Location = new Point(window_width + offset + 80, buttonprefix + 160);
            button3.Location = new Point(window_width + offset+ 145, 20);
            button4.Location = new Point(window_width + offset +80, 20);




            trackBar1.Location = new Point(window_width + offset + 80, buttonprefix + 330);
            mutation_rate_label.Location = new Point(window_width + offset + 80, buttonprefix + 360);
            trackBar2.Location = new Point(window_width + offset + 80, buttonprefix + 380);
            label2.Location = new Point(window_width + offset + 80, buttonprefix + 410);
         
            label1.Text = "";
            label3.Text = "";
            button2.Enabled = false;
         

            rndfood(750);
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (hunterandprey == true)
            {
                hunterandprey = false;
            }
            else
            { hunterandprey = true; }
        }

        private void button3_Click(object sender, EventArgs e)//Exit Button
        {
            Application.Exit();
        }

        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            mutationrate = (trackBar1.Value)*10;
            mutation_rate_label.Text = mutationrate.ToString() + "%";
        }

        private void button4_Click(object sender, EventArgs e) //Minimize Button
        {
            this.WindowState = FormWindowState.Minimized;
        }
        private void trackBar2_Scroll(object sender, EventArgs e)
        {
        
            foodamount=trackBar2.Value;
        }

        private void button1_Click(object sender, EventArgs e) //Start Button
        {
            //Startorganism mit zwei Speedzellen
            List<cell> start_cells = new List<cell>();
            start_cells.Add(new cell(new Point(1, 0), 1));
            start_cells.Add(new cell(new Point(-1, 0), 1));
            organism start_organism = new organism(new genes(start_cells, default_green_decisions, false), new Point(width / 2, height / 2));

            paused = false;
            button2.Text = "Pause";
            button2.Enabled = true;
            button1.Enabled = false;
        }
        public void rndfood(int count)
        {
            bool search = true;
            for (int i = 0; i < count; i++)
            {
                int x = 0;
                int y = 0;
                while (search == true)
                {
                    x = rnd.Next(0, width);
                    y = rnd.Next(0, height);
                    if (green_Foodscreen[x, y] != 1)
                    {
                        search = false;
                    }
                }

                green_Foodscreen[x, y] = 1;
                search = true;
            }
        }
        public void rndOrganism(int count, int average_cellcount)
        {
            for (int i = 0; i < count; i++)
            {
                List<cell> rndcelllist = new List<cell>();

                //Random position
                int position_X = rnd.Next(0, width);
                int position_Y = rnd.Next(0, height);
                for (int j = 0; j < Life.Count; j++)
                {
                    if (position_X == Life[j].position.X && position_Y == Life[j].position.Y)
                    {
                        position_X = rnd.Next(0, width);
                        position_Y = rnd.Next(0, height);
                    }
                }
                Point rndposition = new Point(position_X, position_Y);
                //Random Decisions und hunter?
                int[] decision;
                int bool_hunter = rnd.Next(0, 2);
                bool hunter;
                if (bool_hunter == 0)
                {
                    hunter = true;
                    decision = default_red_decisions;
                }
                else
                {
                    hunter = false;
                    decision = default_green_decisions;
                }

                //Gene-Bau

                genes rndgenes = new genes(rndcelllist, decision, hunter);

                //zellanzahl streuen

                int rndadd = rnd.Next(average_cellcount - 1 - 2, average_cellcount - 1 + 3);
                for (int k = 0; k < rndadd; k++)
                {
                    rndgenes = Addrndcell(rndgenes);
                }

                //Organism bauen
                organism rnd_organism = new organism(rndgenes, rndposition);

       

            }

        }
      
        static genes Addrndcell(genes oldgenes)
        {
            Random rnd = new Random();
            bool search = false;

            Point new_cell_coordinates = new Point();
            int new_cell_relatedX = 0;
            int new_cell_relatedY = 0;
            do
            {
                while ((new_cell_relatedX == new_cell_relatedY && new_cell_relatedY == 0) | search == true)
                {
                    search = false;
                    new_cell_relatedX = rnd.Next(-1, 2);
                    new_cell_relatedY = rnd.Next(-1, 2);
                }

                //Koordinaten zu Basis- oder Arraypunkt:
                int pick_cell = rnd.Next(0, oldgenes.cellcount);

                if (pick_cell == 0)
                {
                    new_cell_coordinates = new Point(new_cell_relatedX, new_cell_relatedY);
                }
                else
                {
                    new_cell_coordinates = new Point(oldgenes.cells[pick_cell - 1].coordinates.X + new_cell_relatedX, oldgenes.cells[pick_cell - 1].coordinates.Y + new_cell_relatedY);
                }
                search = false;
                for (int i = 0; i < oldgenes.cellcount - 1; i++) //-1 weil head mit -1 anfängt, und cell.Count inklusive head-zelle gilt
                {
                    if (new_cell_coordinates == oldgenes.cells[i].coordinates || new_cell_coordinates == new Point(0, 0))
                    {
                        search = true;
                        break;
                    }
                }



            } while (search);



            int new_cell_type = rnd.Next(0, Number_of_Celltypes + 2);

            cell new_cell = new cell(new_cell_coordinates, new_cell_type);
            oldgenes.cells.Add(new_cell);

            return new genes(oldgenes.cells, oldgenes.decisions, oldgenes.hunter);

        }

        public void unselect()
        {
            selected = false;
            furthest_negx = 0;
            furthest_negy = 0;
            furthest_x = 0;
            furthest_y = 0;
            display_dead = false;
            decisions_label.Text = "Brain";
        }

        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {
            //Buttons umwandeln zu cellSizes
            float mouse_x = Cursor.Position.X - (Cursor.Position.X % cellSize);
            float mouse_y = Cursor.Position.Y - (Cursor.Position.Y % cellSize);

            Form1.location = new Point(Convert.ToInt32(mouse_x / cellSize), Convert.ToInt32(mouse_y / cellSize));

            int location_X = location.X - (offset / cellSize);
            int location_Y = location.Y - (offset / cellSize);

            if (location_X < width && location_X >= 0 && location_Y < height && location_Y >= 0)
            {
                if (organism_screen[location_X, location_Y] != 0)
                {
                    if (Life[(organism_screen[location_X, location_Y]) - 1] != display_organism)
                        unselect();

                    display_organism = Life[(organism_screen[location_X, location_Y]) - 1];
                    
                    for (int i = 0; i < display_organism.code.cells.Count; i++)
                    {
                        if (display_organism.code.cells[i].coordinates.X > furthest_x)
                        {
                            furthest_x = display_organism.code.cells[i].coordinates.X;
                        }
                        else if (display_organism.code.cells[i].coordinates.X < furthest_negx)
                        {
                            furthest_negx = display_organism.code.cells[i].coordinates.X;
                        }
                        if (display_organism.code.cells[i].coordinates.Y > furthest_y)
                        {
                            furthest_y = display_organism.code.cells[i].coordinates.Y;
                        }
                        else if (display_organism.code.cells[i].coordinates.Y < furthest_negy)
                        {
                            furthest_negy = display_organism.code.cells[i].coordinates.Y;
                        }
                    }
                    selected = true;
                    
                }

                else
                {
                    unselect();
                }

            }

        }
        private void button2_Click(object sender, EventArgs e) //Pause
        {
            if (paused == true) { paused = false; } else { paused = true; }
            if (paused == true) { button2.Text = "Paused"; } else { button2.Text = "Pause"; }

        }



        private void timer1_Tick(object sender, EventArgs e)
        {

            if (paused == false)
            {
                for (int i = 0; i < Life.Count; i++)
                {
                    Life[i].timepassed(i);
                    if (Life[i].hunter)
                    {
                        currenthunters++;
                    }else{
                        currentpreys++;
                    }
                }
                if(graphcounter>=graphupdate){
                    hunters.Add(currenthunters);
                    preys.Add(currentpreys);
                  
                    graphcounter=0;
                }
                label4.Text = currentpreys.ToString() + " prey";
                label5.Text = currenthunters.ToString() + " hunters";
                currenthunters =0;
                currentpreys=0;

                graphcounter++;
                if(hunters.Count>50){
                    hunters.RemoveAt(0);
                    preys.RemoveAt(0);
                }

                //birth
                for (int i = 0; i < birthlist.Count; i++)
                {
                    Life.Add(birthlist[i]);
                }

                //Deathlist löschen, er löscht dabei die ganz hohen zahlen zu erst.
                deathlist.Reverse();
                foreach (var item in deathlist)
                {
                    Life.RemoveAt(item);

                }



                //Durch alle Organismen durch, und die screens neu rendern
                for (int i = 0; i < Life.Count; i++)
                {
                    Life[i].render(i);
                }
                if (Life.Count == 0) { restart = true;

                  
                     paused = true;
                    button1.Text = "Restart";
                    button1.Enabled = true;
                    button2.Text = "Paused";
                    button2.Enabled = false;
                }
                //Lists auflösen:

                birthlist.Clear();
                deathlist.Clear();
                rndfood(foodamount);


            }
            if (selected)
            {   
                if (display_organism.healthpoints <= 0 || display_organism.lifespan == 0) { display_dead = true; }
                string decisionoutput = "";
                for (int i = 0; i < default_green_decisions.Length; i++)
                {
                    switch (display_organism.code.decisions[i])
                    {
                        case 0:
                            decisionoutput = decisionoutput + "ignoriert: \n";
                            break;
                        case 1:
                            decisionoutput = decisionoutput + "folgt: \n";
                            break;
                        case 2:
                            decisionoutput = decisionoutput + "weicht aus: \n";
                            break;

                    }
                }
                decisions_label.Text = decisionoutput;
            }
            label2.Text = Convert.ToString(foodamount) + " food every 10 ms";
            Invalidate();
        }

        private void Form1_Paint(object sender, PaintEventArgs e)
        {
      
            Graphics graph = e.Graphics;
            Pen pencil = new Pen(Color.Black);
            Pen pencilred = new Pen(Color.Red);
            Pen pencilgreen = new Pen(Color.LightGreen);
            Pen pencilgrey = new Pen(Color.Gray);
            Brush brushblack = new SolidBrush(Color.Black);
            Brush brushred = new SolidBrush(Color.Red);
            Brush brushgreen = new SolidBrush(Color.LightGreen);
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {

                    if (green_Foodscreen[x, y] == 1)
                    {
                        graph.DrawRectangle(pencilgreen, x * cellSize + offset, y * cellSize + offset, cellSize - 1, cellSize - 1);
                    }
                    if(hunterandprey && red_Foodscreen[x, y] == 2)
                    {
                        graph.DrawRectangle(pencilgrey, x * cellSize + offset, y * cellSize + offset, cellSize - 1, cellSize - 1);
                    }
                }
            }

            //Body´s
            for (int i = 0; i < Life.Count; i++)
            {
                for (int k = 0; k < Life[i].code.cells.Count; k++)
                {
                    if (0 <= Life[i].position.X + Life[i].code.cells[k].coordinates.X && 0 <= Life[i].position.Y + Life[i].code.cells[k].coordinates.Y)
                    {
                        if (Life[i].position.X + Life[i].code.cells[k].coordinates.X < width && Life[i].position.Y + Life[i].code.cells[k].coordinates.Y < height)
                        {
                            switch (Life[i].code.cells[k].celltype)
                            {
                                case 3:
                                    if (Life[i].code.cells[k].cooldown > 0)
                                    { graph.DrawRectangle(pencilred, (Life[i].position.X + Life[i].code.cells[k].coordinates.X) * cellSize + offset, (Life[i].position.Y + Life[i].code.cells[k].coordinates.Y) * cellSize + offset, cellSize - 1, cellSize - 1); }
                                    else { graph.FillRectangle(brushred, (Life[i].position.X + Life[i].code.cells[k].coordinates.X) * cellSize + offset, (Life[i].position.Y + Life[i].code.cells[k].coordinates.Y) * cellSize + offset, cellSize, cellSize); }
                                    break;
                                case 1:
                                    graph.DrawRectangle(pencil, (Life[i].position.X + Life[i].code.cells[k].coordinates.X) * cellSize + offset, (Life[i].position.Y + Life[i].code.cells[k].coordinates.Y) * cellSize + offset, cellSize - 1, cellSize - 1);
                                    graph.DrawLine(pencil, (Life[i].position.X + Life[i].code.cells[k].coordinates.X) * cellSize + offset, (Life[i].position.Y + Life[i].code.cells[k].coordinates.Y) * cellSize + offset,
                                    (Life[i].position.X + Life[i].code.cells[k].coordinates.X) * cellSize + cellSize - 1 + offset, (Life[i].position.Y + Life[i].code.cells[k].coordinates.Y) * cellSize + cellSize - 1 + offset);
                                    break;
                                default:
                                    graph.DrawRectangle(pencil, (Life[i].position.X + Life[i].code.cells[k].coordinates.X) * cellSize + offset, (Life[i].position.Y + Life[i].code.cells[k].coordinates.Y) * cellSize + offset, cellSize - 1, cellSize - 1);
                                    break;
                            }

                        }//<---RECHTS und UNTEN


                    }//<--- LINKS und OBEN

                }
                //Kopf
                if (Life[i].hunter)
                    graph.FillRectangle(brushblack, (Life[i].position.X) * cellSize + offset, (Life[i].position.Y) * cellSize + offset, cellSize, cellSize);
                else
                    graph.FillRectangle(brushgreen, (Life[i].position.X) * cellSize + offset, (Life[i].position.Y) * cellSize + offset, cellSize, cellSize);
            }
            if (selected == true)
            {
                int selectedwidth = (3 - furthest_negx) + (furthest_x); //cellsize(3) mal 1 für den Mittelpunkt - furthostnegx um wie weit es negativ 
                int selectedheight = (3 - furthest_negy) + (furthest_y);

                if (display_dead == false) { graph.DrawRectangle(pencilred, (display_organism.position.X + furthest_negx) * cellSize - cellSize + offset, (display_organism.position.Y + furthest_negy) * cellSize - cellSize + offset, selectedwidth * cellSize - 1, selectedheight * cellSize - 1); }
                else { graph.DrawRectangle(pencilgrey, (display_organism.position.X + furthest_negx) * cellSize - cellSize + offset, (display_organism.position.Y + furthest_negy) * cellSize - cellSize + offset, selectedwidth * cellSize - 1, selectedheight * cellSize - 1); }


                int locationanchorX = (window_width + offset + 80)+(50/selectedwidth) * (1 - furthest_negx);

                int locationanchorY = 300+ (50/selectedheight) * (1 - furthest_negy);
                int drawsize = (50 / selectedwidth);
                graph.FillRectangle(brushblack, locationanchorX, locationanchorY, drawsize, drawsize);

                for (int i = 0; i < display_organism.code.cells.Count; i++)
                {

                    switch (display_organism.code.cells[i].celltype)
                    {
                        case 3:

                            graph.FillRectangle(brushred, locationanchorX + display_organism.code.cells[i].coordinates.X * drawsize, locationanchorY + display_organism.code.cells[i].coordinates.Y * drawsize, drawsize, drawsize);
                            break;

                        case 1:
                            graph.DrawRectangle(pencil, locationanchorX + display_organism.code.cells[i].coordinates.X * drawsize, locationanchorY + display_organism.code.cells[i].coordinates.Y * drawsize, drawsize - 1, drawsize - 1);
                            graph.DrawLine(pencil, locationanchorX + display_organism.code.cells[i].coordinates.X * drawsize, locationanchorY + display_organism.code.cells[i].coordinates.Y * drawsize,
                             locationanchorX + display_organism.code.cells[i].coordinates.X * drawsize + drawsize - 1, locationanchorY + display_organism.code.cells[i].coordinates.Y * drawsize + drawsize - 1);
                         
                            break;
                        default:
                            
                            graph.DrawRectangle(pencil, locationanchorX + display_organism.code.cells[i].coordinates.X * drawsize, locationanchorY + display_organism.code.cells[i].coordinates.Y * drawsize, drawsize - 1, drawsize - 1);
                            break;
                    }
                    
                }

                
                int decisions_labelwidth = decisions_label.Location.X + decisions_label.Size.Width + 20;
                int decisions_labelheight = decisions_label.Size.Height / default_green_decisions.Length;
                int decisions_heightoffset= decisions_labelheight/3;

                graph.DrawRectangle(pencilgreen, decisions_labelwidth, decisions_label.Location.Y + decisions_labelheight+ decisions_heightoffset, 6, 6);
                graph.DrawRectangle(pencilgrey, decisions_labelwidth, decisions_label.Location.Y + 2 * decisions_labelheight+ decisions_heightoffset, 6, 6);
                graph.FillRectangle(brushgreen,decisions_labelwidth, decisions_label.Location.Y + 3 * decisions_labelheight+ decisions_heightoffset, 7, 7);
                graph.FillRectangle(brushblack, decisions_labelwidth, decisions_label.Location.Y + 4 * decisions_labelheight+ decisions_heightoffset, 7, 7);
                
                graph.DrawRectangle(pencil, decisions_labelwidth, decisions_label.Location.Y + 5 * decisions_labelheight+ decisions_heightoffset, 6, 6);
                graph.DrawLine(pencil, decisions_labelwidth, decisions_label.Location.Y + 5 * decisions_labelheight+ decisions_heightoffset, decisions_labelwidth + 6, decisions_label.Location.Y + 5 * decisions_labelheight + 6+ decisions_heightoffset);

                graph.DrawRectangle(pencil, decisions_labelwidth, decisions_label.Location.Y + 6 * decisions_labelheight+ decisions_heightoffset, 6, 6);
                graph.FillRectangle(brushred, decisions_labelwidth, decisions_label.Location.Y + 7 * decisions_labelheight+ decisions_heightoffset, 7, 7);
                
                
       
               
                
              

            }
            int maxscale = this.Height/50;
         
            for (int i = 1; i < hunters.Count; i++)
            {
                
            graph.DrawLine(pencilred,250/hunters.Count*(i-1)+window_width + offset+30,240-hunters[i-1]/maxscale,250/hunters.Count*i+window_width + offset+30,240-hunters[i]/maxscale);
            graph.DrawLine(pencilgreen,250/hunters.Count*(i-1)+window_width + offset+30,240-preys[i-1]/maxscale,250/hunters.Count*i+window_width + offset+30,240-preys[i]/maxscale);
            }
            graph.DrawRectangle(pencil, window_width + offset+30, 100, 240, 150);

            //Border auf den Screen
            graph.DrawRectangle(pencil, offset, offset, width * cellSize, height * cellSize);

            pencil.Dispose();
            pencilred.Dispose();
            pencilgreen.Dispose();
            pencilgrey.Dispose();
            brushblack.Dispose();
            brushred.Dispose();
            brushgreen.Dispose();

        }

    }
}
