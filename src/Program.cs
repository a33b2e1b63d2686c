using System;
using System.Windows.Forms;

namespace FSE
{
    static class Program
    {
        /// <summary>
        /// Opens the Class Explorer window with one expandable root node per class name given.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            TreeView oTree = new TreeView();
            oTree.Dock = DockStyle.Fill;
            oTree.ShowNodeToolTips = true;
            foreach (string sClassName in args)
            {
                // An empty child makes the node expandable until CalcTreeView replaces it.
                oTree.Nodes.Add(sClassName).Nodes.Add(string.Empty);
            }
            oTree.BeforeExpand += delegate(object sender, TreeViewCancelEventArgs e)
              { ClassExplorer.CalcTreeView(e.Node, e.Node.Text); };

            Form oForm = new Form();
            oForm.Text = "Class Explorer";
            oForm.Controls.Add(oTree);
            Application.Run(oForm);
        }
    }
}
