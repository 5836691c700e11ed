/*
 * Drives Form1 through its real window in xunit tests. Each test resets Form1's static simulation
 * state by reflection, opens a TestForm subclass, then clicks buttons, moves sliders or calls
 * private organism methods. It then pumps the message loop until the expected state appears.
 * Field, SetField and Call reach private members by name through the All binding flags, and
 * NewOrganism builds the nested cell, genes and organism instances through their constructors.
 * PumpUntil is the shared waiting step: it runs Application.DoEvents so the form's own handlers
 * can advance, and it fails the test after a deadline instead of hanging.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WinFormsApp1.Tests
{
    // Form1 hält seinen Zustand statisch (Life, paused, hunterandprey ...): jeder Test setzt ihn
    // zurück und öffnet dann sein eigenes Fenster; xunit lässt die Tests einer Klasse nacheinander laufen.
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// Subclass that exposes Form1's protected OnMouseDown and OnPaint, so tests can raise a
        /// click and capture a rendered frame directly.
        /// </summary>
        class TestForm : Form1
        {
            // Form1_MouseDown liest Cursor.Position, nicht den Punkt des Ereignisses
            public void ClickAt(Point screen)
            {
                // The cursor is moved before the event is raised; otherwise the handler would read
                // wherever the real pointer happens to be.
                Cursor.Position = screen;
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, screen.X, screen.Y, 0));
            }

            public Bitmap Drawing()
            {
                // Sized to the full form; with the borderless style asserted at start-up, the
                // client rectangle covers the same area, so the pixel offsets in the tests line
                // up.
                var bitmap = new Bitmap(Width, Height);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    // Paints one frame synchronously into the bitmap; the Graphics is disposed
                    // here, but the caller owns the returned bitmap and disposes it with using.
                    OnPaint(new PaintEventArgs(graphics, ClientRectangle));
                }
                return bitmap;
            }
        }

        /// <summary>
        /// Matches every field and method whatever its visibility, and whether it is static or
        /// instance, so Field, SetField and Call can reach Form1's private state.
        /// </summary>
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        /// <summary>
        /// Eight zero entries, used as the decisions array of both organisms in the killer-cell
        /// test.
        /// </summary>
        static readonly int[] ignores_everything = new int[8];
        readonly TestForm form;

        public Form1Tests()
        {
            // The five static lists are cleared in place rather than replaced, so any reference
            // Form1 already holds keeps pointing at the emptied list.
            foreach (string list in new[] { "Life", "birthlist", "deathlist", "hunters", "preys" })
            {
                ((IList)Field(null, list)).Clear();
            }
            // Pause, selection and food amount are reset because a previous test may have left a
            // paused run, a clicked organism or a moved food slider behind.
            SetField(null, "paused", true);
            SetField(null, "selected", false);
            SetField(null, "foodamount", 1);
            Form1.hunterandprey = true;
            Form1.mutationrate = 10;
            Form1.graphcounter = 1000;
            // Created after the reset, so the constructor sees the cleared state; Show plus one
            // DoEvents lets the window load and paint before the test acts.
            form = new TestForm();
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Runs after every test; the exit test disposes the form earlier, so for that case
            // this is a second Dispose.
            form.Dispose();
        }

        static object Field(object owner, string name)
        {
            // A null owner selects a static field of Form1; otherwise the owner's runtime type is
            // searched. An unknown name makes GetField return null, which surfaces as a
            // NullReferenceException.
            return (owner?.GetType() ?? typeof(Form1)).GetField(name, All).GetValue(owner);
        }

        static void SetField(object owner, string name, object value)
        {
            (owner?.GetType() ?? typeof(Form1)).GetField(name, All).SetValue(owner, value);
        }

        static object Call(object owner, string name, params object[] arguments)
        {
            // Needs a non-null owner, because the type comes from it; arguments must fit the
            // method's parameters or Invoke throws.
            return owner.GetType().GetMethod(name, All).Invoke(owner, arguments);
        }

        /// <summary>
        /// These properties re-read the field on every access, so they follow Form1 even if it
        /// assigns a new list or array.
        /// </summary>
        static IList Life => (IList)Field(null, "Life");
        static int[,] Green => (int[,])Field(null, "green_Foodscreen");
        static int[,] Meat => (int[,])Field(null, "red_Foodscreen");
        static Point Centre => new Point(Form1.width / 2, Form1.height / 2);
        static Point Position(object organism) => (Point)Field(organism, "position");
        static bool IsHunter(object organism) => (bool)Field(organism, "hunter");

        // Baut einen Organismus wie reproduce(): er landet in der birthlist
        static object NewOrganism(bool hunter, int[] decisions, Point position, params int[] cells_x_y_type)
        {
            // The nested types are built with these constructors: cell(Point, int), genes(list of
            // cell, int[], bool) and organism(genes, Point).
            Type cellType = typeof(Form1).GetNestedType("cell", All);
            // The list is made as List<cell> by reflection so that the genes constructor accepts
            // it as its cell list.
            var cells = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(cellType));
            // The values are read in triples; for example 1, 0, 2 makes one cell at (1, 0) with
            // type 2. A length that is not a multiple of three throws IndexOutOfRangeException on
            // the last partial triple.
            for (int i = 0; i < cells_x_y_type.Length; i += 3)
            {
                cells.Add(Activator.CreateInstance(cellType, new Point(cells_x_y_type[i], cells_x_y_type[i + 1]), cells_x_y_type[i + 2]));
            }
            object genes = Activator.CreateInstance(typeof(Form1).GetNestedType("genes", All), cells, decisions, hunter);
            return Activator.CreateInstance(typeof(Form1).GetNestedType("organism", All), genes, position);
        }

        static void PumpUntil(Func<bool> done, int seconds = 60)
        {
            // Wall-clock deadline, checked before each pump, so a condition that never comes true
            // fails with "timed out" after 60 seconds by default.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                // DoEvents lets the form's queued messages and handlers run on this test thread;
                // Sleep(1) keeps the loop from spinning at full speed.
                Application.DoEvents();
                Thread.Sleep(1);
            }
        }

        static void PumpFor(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // Reuses PumpUntil, so this wait is also capped at 60 seconds, and a request longer
            // than 60000 ms fails.
            PumpUntil(() => DateTime.Now > end);
        }

        static void FoodAroundCentre(int[,] screen, int value)
        {
            // Fills an 80 by 80 block, from Centre minus 40 up to Centre plus 39 on each axis.
            for (int x = Centre.X - 40; x < Centre.X + 40; x++)
            {
                for (int y = Centre.Y - 40; y < Centre.Y + 40; y++)
                {
                    screen[x, y] = value;
                }
            }
        }

        static int Count(int[,] screen, int value)
        {
            // Cast<int> enumerates every element of the two-dimensional array, so this counts
            // across the whole screen.
            return screen.Cast<int>().Count(cell => cell == value);
        }

        /// <summary>
        /// Controls are looked up by Name; an unknown name gives null, and the cast and call in
        /// Click or Slide then throws.
        /// </summary>
        Control Named(string name) => form.Controls[name];

        void Click(string button) => ((Button)Named(button)).PerformClick();

        void Slide(string slider, int value)
        {
            var bar = (TrackBar)Named(slider);
            bar.Value = value;
            // Setting Value alone does not raise Scroll, so OnScroll is invoked by reflection to
            // run the form's scroll handler as a drag would.
            typeof(TrackBar).GetMethod("OnScroll", All).Invoke(bar, new object[] { EventArgs.Empty });
        }

        // Der Startorganismus wartet bis zum nächsten Tick in der birthlist
        object ClickStart()
        {
            Click("button1");
            // Index 0 is the seed only because the constructor's reset left birthlist empty before
            // the click.
            return ((IList)Field(null, "birthlist"))[0];
        }

        object StartFirstOrganism()
        {
            object first = ClickStart();
            // Waits for this same instance, not just any organism, to appear in Life.
            PumpUntil(() => Life.Contains(first));
            return first;
        }

        [Fact]
        public void ProgramStart_ShowsBorderlessFieldWithFoodAndSidePanel()
        {
            Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
            Assert.Equal("Start", Named("button1").Text);
            Assert.False(Named("button2").Enabled);
            using (Bitmap drawing = form.Drawing())
            {
                int food = 0;
                for (int x = 0; x < Form1.width; x++)
                {
                    for (int y = 0; y < Form1.height; y++)
                    {
                        // Samples one pixel per grid cell at a fixed offset inside it, and counts
                        // the light green samples as food.
                        if (drawing.GetPixel(x * Form1.cellSize + 23, y * Form1.cellSize + 23).ToArgb() == Color.LightGreen.ToArgb())
                        {
                            food++;
                        }
                    }
                }
                Assert.Equal(750, food);
                // Three black samples: left of the field, just past its right edge, and to the
                // right of window_width.
                Assert.Equal(Color.Black.ToArgb(), drawing.GetPixel(20, 100).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), drawing.GetPixel(20 + Form1.width * Form1.cellSize, 100).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), drawing.GetPixel(Form1.window_width + 100, 100).ToArgb());
            }
        }

        [Fact]
        public void Start_SeedsOnePreyThatMovesEatsAndBreeds()
        {
            // Zero mutation keeps the seed's offspring unchanged, and the food block puts green
            // food under the start position.
            Form1.mutationrate = 0;
            FoodAroundCentre(Green, 1);
            object first = ClickStart();
            Assert.Equal(Centre, Position(first));
            Assert.False(IsHunter(first));
            Assert.Equal(2, Field(first, "speedcells"));

            PumpUntil(() => Position(first) != Centre);
            // Once the seed has left the centre, the green value there must already be 0.
            Assert.Equal(0, Green[Centre.X, Centre.Y]);
            // label4 reads "count prey"; only the first token is parsed, so a label without a
            // leading number would throw FormatException inside the wait.
            PumpUntil(() => int.Parse(Named("label4").Text.Split(' ')[0]) >= 3 && ((List<int>)Field(null, "preys")).Count >= 2);
            Assert.EndsWith(" prey", Named("label4").Text);
            Assert.Equal("0 hunters", Named("label5").Text);
            Assert.True(((List<int>)Field(null, "preys")).Last() >= 1);
        }

        [Fact]
        public void Pause_FreezesAndResumesTheField()
        {
            object organism = StartFirstOrganism();
            Click("button2");
            Assert.Equal("Paused", Named("button2").Text);
            int lifespan = (int)Field(organism, "lifespan");
            Point frozen = Position(organism);
            // While paused, both lifespan and position must stay unchanged over 300 ms of pumping.
            PumpFor(300);
            Assert.Equal(lifespan, Field(organism, "lifespan"));
            Assert.Equal(frozen, Position(organism));

            Click("button2");
            Assert.Equal("Pause", Named("button2").Text);
            PumpUntil(() => Position(organism) != frozen);
        }

        [Fact]
        public void LastDeath_StopsTheSimulationAndRestartSeedsANewOrganism()
        {
            // A lifespan of 1 lets the seed die on its first tick; the re-enabled button1 is then
            // the sign that the run has ended.
            SetField(ClickStart(), "lifespan", 1);
            PumpUntil(() => Named("button1").Enabled);
            Assert.Empty(Life);
            Assert.Equal("Restart", Named("button1").Text);
            Assert.False(Named("button2").Enabled);

            StartFirstOrganism();
            Assert.True(Named("button2").Enabled);
            Assert.Equal("Pause", Named("button2").Text);
            Assert.False(Named("button1").Enabled);
        }

        // Der erste Organismus stirbt allein; danach startet Restart mit 100% Mutation auf Futter um die Mitte
        Point LoneFirstOrganismDies()
        {
            // Slider value 10 means a 100 percent mutation rate, following the tenfold mapping
            // checked in MutationSlider.
            Slide("trackBar1", 10);
            object dying = ClickStart();
            SetField(dying, "lifespan", 1);
            PumpUntil(() => Named("button1").Enabled);
            // Food is placed only after the run has ended, right before Restart seeds the next
            // organism at the centre.
            FoodAroundCentre(Green, 1);
            Click("button1");
            // The dead seed's last position is where its body is checked.
            return Position(dying);
        }

        [Fact]
        public void PredatorPreyModeOn_BodiesTurnIntoMeatAndPreyMutateIntoHunters()
        {
            Point body = LoneFirstOrganismDies();
            // Meat value 2 is expected on the body's cell and on its left and right neighbours.
            Assert.Equal(new[] { 2, 2, 2 }, new[] { Meat[body.X - 1, body.Y], Meat[body.X, body.Y], Meat[body.X + 1, body.Y] });
            PumpUntil(() => Life.Cast<object>().Any(IsHunter));
        }

        [Fact]
        public void PredatorPreyModeOff_BodiesTurnIntoGreenFoodAndNoHuntersArise()
        {
            ((CheckBox)Named("checkBox1")).Checked = false;
            Point body = LoneFirstOrganismDies();
            Assert.Equal(0, Count(Meat, 2));
            Assert.Equal(new[] { 1, 1, 1 }, new[] { Green[body.X - 1, body.Y], Green[body.X, body.Y], Green[body.X + 1, body.Y] });
            // Waiting for 40 organisms at full mutation means the absence of hunters is checked
            // over many births.
            PumpUntil(() => Life.Count >= 40);
            Assert.DoesNotContain(Life.Cast<object>(), IsHunter);
        }

        [Fact]
        public void MutationSlider_SetsTheRateInStepsOfTenPercent()
        {
            Slide("trackBar1", 5);
            // Ten percent per slider step: 5 gives 50.
            Assert.Equal(50, Form1.mutationrate);
            Assert.Equal("50%", Named("mutation_rate_label").Text);
        }

        [Fact]
        public void FoodSlider_AddsThatMuchFoodEveryTick()
        {
            Slide("trackBar2", 7);
            object organism = ClickStart();
            SetField(organism, "hunter", true); // frisst kein grünes Essen
            PumpUntil(() => Life.Contains(organism));
            // Pausing before sampling freezes both the green food count and graphcounter, which
            // serves here as the tick counter.
            Click("button2");
            int food = Count(Green, 1);
            int ticks = Form1.graphcounter;

            Click("button2");
            // At least three ticks pass; graphcounter is read again after the next pause, so any
            // extra ticks are still counted.
            PumpUntil(() => Form1.graphcounter >= ticks + 3);
            Click("button2");
            // For example, 500 food and 3 ticks give 500 + 7 * 3 = 521.
            Assert.Equal(food + 7 * (Form1.graphcounter - ticks), Count(Green, 1));
            Assert.Equal("7 food every 10 ms", Named("label2").Text);
        }

        [Fact]
        public void ClickOnOrganism_ShowsItsBodyAndBrain_ClickOnGroundClearsIt()
        {
            object organism = StartFirstOrganism();
            Click("button2");
            Point head = Position(organism);
            // Grid to screen mapping used throughout: 20 + coordinate * cellSize.
            form.ClickAt(new Point(20 + head.X * Form1.cellSize, 20 + head.Y * Form1.cellSize));
            PumpUntil(() => Named("decisions_label").Text != "Brain");
            // One line per decision entry, eight in all: the seed follows on the second entry and
            // ignores the other seven.
            Assert.Equal("ignoriert: \nfolgt: \nignoriert: \nignoriert: \nignoriert: \nignoriert: \nignoriert: \nignoriert: \n", Named("decisions_label").Text);
            using (Bitmap drawing = form.Drawing())
            {
                // roter Rahmen um Kopf und Speedzellen, Kopf groß im Panel
                Assert.Equal(Color.Red.ToArgb(), drawing.GetPixel(20 + (head.X - 2) * Form1.cellSize, 20 + head.Y * Form1.cellSize).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), drawing.GetPixel(Form1.window_width + 125, 321).ToArgb());
            }

            // The click lands 20 rows below the head on the centre column and must reset the label
            // to "Brain" at once, without any pumping.
            form.ClickAt(new Point(20 + Centre.X * Form1.cellSize, 20 + (head.Y + 20) * Form1.cellSize));
            Assert.Equal("Brain", Named("decisions_label").Text);
        }

        [Fact]
        public void MinButton_MinimizesTheWindow()
        {
            Click("button4");
            PumpUntil(() => form.WindowState == FormWindowState.Minimized);
        }

        [Fact]
        public void ExitButton_EndsTheProgram()
        {
            // The shared window is disposed first; the new Form1 gets its own thread and message
            // loop through Application.Run.
            form.Dispose();
            var program = new Thread(() =>
            {
                var main = new Form1();
                // Clicking from Shown ensures the loop is already running; the thread ends only
                // once Application.Run returns.
                main.Shown += (sender, e) => ((Button)main.Controls["button3"]).PerformClick();
                Application.Run(main);
            });
            program.Start();
            Assert.True(program.Join(TimeSpan.FromSeconds(60)));
        }

        [Fact]
        public void Sensor_SeesFoodOnOpenGroundButNotItsOwnBody()
        {
            int[] avoids_food = { 0, 2, 0, 0, 0, 0, 0, 0 };
            // The head sits at Centre, with one cell of type 2 at (1, 0) relative to it.
            object seeing = NewOrganism(false, avoids_food, Centre, 1, 0, 2);
            Life.Add(seeing);
            // The index passed to render matches the organism's slot in Life.
            Call(seeing, "render", 0);
            Green[Centre.X + 5, Centre.Y] = 1;
            // heading is a direction built from the int 2; look returns a direction whose
            // intDirection is range-checked.
            SetField(seeing, "heading", Activator.CreateInstance(typeof(Form1).GetNestedType("direction", All), 2));
            Assert.InRange((int)Field(Call(seeing, "look", 0), "intDirection"), 5, 7); // weicht aus

            int[] avoids_own_cells = { 0, 0, 0, 2, 0, 0, 2, 0 };
            object blind = NewOrganism(false, avoids_own_cells, Centre, 1, 0, 2, 2, 0, 2);
            // Replaces the first organism in slot 0, so only blind is in Life when it renders.
            Life[0] = blind;
            Call(blind, "render", 0);
            SetField(blind, "heading", Activator.CreateInstance(typeof(Form1).GetNestedType("direction", All), 2));
            Assert.InRange((int)Field(Call(blind, "look", 0), "intDirection"), 1, 3); // Zufallsschritt
        }

        [Fact]
        public void KillerCell_HurtsOthersOnlyAfterTheirBirthProtection()
        {
            // The killer has one type 3 cell at (1, 0); the victim's head sits two columns to its
            // right, with a type 1 cell at (0, 1).
            object killer = NewOrganism(true, ignores_everything, Centre, 1, 0, 3);
            object victim = NewOrganism(false, ignores_everything, new Point(Centre.X + 2, Centre.Y), 0, 1, 1);
            Life.Add(killer);
            Life.Add(victim);
            Call(killer, "render", 0);
            Call(victim, "render", 1);

            Call(killer, "checkforothers", 0);
            // With the default borndefence, the first call leaves healthpoints at 2.
            Assert.Equal(2, Field(victim, "healthpoints"));

            // Kopf und Körperzelle liegen neben der Killerzelle: ein Treffer, dann Cooldown
            SetField(killer, "borndefence", 101);
            SetField(victim, "borndefence", 101);
            Call(killer, "checkforothers", 0);
            Call(killer, "checkforothers", 0);
            // Two calls leave 2 - 2 = 0.
            Assert.Equal(2 - 2, Field(victim, "healthpoints"));
        }

        [Fact]
        public void Hunter_EatsMeatButNotGreenFood()
        {
            FoodAroundCentre(Green, 1);
            FoodAroundCentre(Meat, 2);
            Form1.mutationrate = 0;
            SetField(ClickStart(), "hunter", true);
            int green = Count(Green, 1);
            // Both food kinds share the centre block; the wait ends once the centre meat is eaten
            // and a birth has happened. Green food may only grow, because the hunter skips it and
            // food is still added every tick.
            PumpUntil(() => Meat[Centre.X, Centre.Y] == 0 && Life.Count > 1);
            Assert.True(Count(Green, 1) >= green);
        }
    }
}
