using System.Windows.Forms;

namespace WinFormsApp1
{
    public partial class Form1 : Form
    {
    }
}
