/*
 * Loads the assembly at the path CONFIG.GetPath("fiddler") returns, finds the named type and fills
 * a tree node with its public fields, properties, events and methods. Each group is sorted by
 * display text on its own, then appended in that fixed order: fields in green, properties in blue,
 * events in purple, methods in the default color. Tooltips come from a Fiddler.CodeDescription
 * attribute found at runtime. Its description is read by invoking get_Description by name through
 * reflection, because that attribute type is only available from the loaded assembly. One list is
 * reused for every group and cleared between groups.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace FSE
{
    static class ClassExplorer
    {
        /// <summary>
        /// The node is cleared before anything else, so a second call replaces the earlier
        /// contents. If either type lookup fails, the method shows a message and returns, leaving
        /// the node empty.
        /// </summary>
        internal static void CalcTreeView(TreeNode oClassRoot, string sClassName)
        {
            // Clear current contents
            oClassRoot.Nodes.Clear();

            // Load Fiddler assembly from disk
            Assembly asm = Assembly.LoadFrom(CONFIG.GetPath("fiddler"));

            // Deep R-E on the executable to load the Fiddler.CodeDescription attribute
            Type cd = asm.GetType("Fiddler.CodeDescription");
            if (null == cd)
            {
                MessageBox.Show("CodeDescription Type not found.  Are you running the latest version of Fiddler?",
                  "Type Missing");
                return;
            }

            // Look for the type within the executable
            Type ty = asm.GetType(sClassName, false);
            // GetType with throwOnError false returns null for an unknown name, so a misspelled or
            // non-namespace-qualified class name reaches this message instead of throwing.
            if (null == ty)
            {
                MessageBox.Show("Type " + sClassName + " not found.  Are you running the latest version of Fiddler?",
                  "Type Missing");
                return;
            }

            string s = null;
            List<TreeNode> lsTreeNodes = new List<TreeNode>();

            // Fields
            foreach (FieldInfo fi in ty.GetFields())
            {
                TreeNode tn = new TreeNode(fi.Name + ":" + fi.FieldType.ToString());
                tn.ForeColor = System.Drawing.Color.Green;

                // A field without the attribute gets no node at all, so undocumented fields are
                // hidden. When attributes are found, only the first one is read.
                object[] arrAttributes = fi.GetCustomAttributes(cd, false);
                if (0 < arrAttributes.Length)
                {
                    // get_Description is the compiled getter of a Description property. It is
                    // called as an ordinary instance method because the attribute's type is not
                    // known at compile time.
                    s = (string)arrAttributes[0].GetType().InvokeMember("get_Description", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, arrAttributes[0], null);
                    tn.ToolTipText = s;
                    lsTreeNodes.Add(tn);
                }

            }

            // Sort treenodes by name and add them to the node
            lsTreeNodes.Sort(delegate(TreeNode n1, TreeNode n2)
              { return string.Compare(n1.Text, n2.Text); });

            // Sorted by display text, which includes the type name, using the current
            // culture's string comparison.
            foreach (TreeNode n in lsTreeNodes)
            {
                oClassRoot.Nodes.Add(n);
            }

            // Without this clear, the property pass below would sort the fields together with the
            // properties and add them to the node a second time.
            lsTreeNodes.Clear();

            // Properties
            foreach (PropertyInfo pi in ty.GetProperties())
            {
                TreeNode tn = new TreeNode(pi.Name + ":" + pi.PropertyType.ToString());
                tn.ForeColor = System.Drawing.Color.Blue;

                // Unlike fields, every property gets a node. Properties without the attribute show
                // an empty tooltip.
                Attribute a = Attribute.GetCustomAttribute(pi, cd);
                if (null == a)
                {
                    s = string.Empty;
                }
                else
                {
                    s = (string)a.GetType().InvokeMember("get_Description", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, a, null);
                }
                tn.ToolTipText = s;
                lsTreeNodes.Add(tn);

            }
            lsTreeNodes.Sort(delegate(TreeNode n1, TreeNode n2)
              { return string.Compare(n1.Text, n2.Text); });
            foreach (TreeNode n in lsTreeNodes)
            {
                oClassRoot.Nodes.Add(n);
            }
            lsTreeNodes.Clear();

            // Events
            foreach (EventInfo ei in ty.GetEvents())
            {
                Attribute a = Attribute.GetCustomAttribute(ei, cd);
                // Events, like fields, are listed only when they carry the attribute.
                if (null != a)
                {
                    s = (string)a.GetType().InvokeMember("get_Description", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, a, null);
                    TreeNode tn = new TreeNode(ei.Name);
                    tn.ToolTipText = s;
                    tn.ForeColor = System.Drawing.Color.Purple;
                    lsTreeNodes.Add(tn);
                }
            }

            lsTreeNodes.Sort(delegate(TreeNode n1, TreeNode n2)
              { return string.Compare(n1.Text, n2.Text); });
            foreach (TreeNode n in lsTreeNodes)
            {
                oClassRoot.Nodes.Add(n);
            }

            lsTreeNodes.Clear();

            // Methods
            foreach (MethodInfo mi in ty.GetMethods())
            {
                Attribute a = Attribute.GetCustomAttribute(mi, cd);
                if (null != a)
                {
                    s = (string)a.GetType().InvokeMember("get_Description", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, a, null);
                    // Names starting with get_ or set_ are property accessors, already shown in
                    // the property group, so they are skipped here.
                    if (mi.IsPublic
                    && (!mi.Name.StartsWith("get_"))
                    && (!mi.Name.StartsWith("set_")))
                    {
                        // The label lists parameter names only, each followed by a space. For
                        // example, Foo(int a, string b) becomes "Foo(a b )" and a method with no
                        // parameters becomes "Foo()".
                        string methodName = mi.Name;
                        methodName += "(";
                        foreach (ParameterInfo pi in mi.GetParameters())
                        {
                            methodName += pi.Name + " ";
                        }
                        methodName += ")";
                        TreeNode tn = new TreeNode(methodName);
                        tn.ToolTipText = s;
                        lsTreeNodes.Add(tn);
                    }
                }
            }

            // Overloads give separate nodes. Two overloads whose parameter names match produce
            // identical text, and both are kept.
            lsTreeNodes.Sort(delegate(TreeNode n1, TreeNode n2)
              { return string.Compare(n1.Text, n2.Text); });
            foreach (TreeNode n in lsTreeNodes)
            {
                oClassRoot.Nodes.Add(n);
            }
        }
    }
}
