using System;
using System.Reflection;
using System.Windows.Forms;

namespace ScreenGrabber
{
    /// <summary>
    /// Shows the product details the project file stamps into the assembly's attributes.
    /// </summary>
    public partial class AboutBox1 : Form
    {
        public AboutBox1()
        {
            InitializeComponent();
            Assembly a = Assembly.GetExecutingAssembly();
            string product = a.GetCustomAttribute<AssemblyProductAttribute>().Product;
            this.Text = "About " + product;
            labelProductName.Text = product;
            labelVersion.Text = "Version " + a.GetName().Version;
            labelCopyright.Text = a.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright;
            labelCompanyName.Text = a.GetCustomAttribute<AssemblyCompanyAttribute>().Company;
            textBoxDescription.Text = a.GetCustomAttribute<AssemblyDescriptionAttribute>().Description;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
