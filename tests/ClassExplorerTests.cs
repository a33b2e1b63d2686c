/*
 * Records the test output folder as InstallPath, expands a root node for Fiddler.SampleClass with
 * ClassExplorer.CalcTreeView, and compares each child's text and tooltip with the members of
 * SampleClass.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FSE.Tests
{
    [Collection("Registry")]
    public class ClassExplorerTests
    {
        [Fact]
        public void CalcTreeViewListsDescribedMembersInSortedGroups()
        {
            // The stand-in host is copied beside the tests; record it as an install would.
            ConfigTests.SetHostValue("InstallPath", AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            try
            {
                TreeNode oRoot = new TreeNode("Fiddler.SampleClass");
                ClassExplorer.CalcTreeView(oRoot, oRoot.Text);
                // A second expansion must replace the children rather than add to them; the
                // assertions expect exactly seven nodes.
                ClassExplorer.CalcTreeView(oRoot, oRoot.Text);

                TreeNode[] arrNodes = oRoot.Nodes.Cast<TreeNode>().ToArray();
                // The undescribed field, event and method Hidden must be absent, while the
                // undescribed property Size stays, with an empty tooltip.
                Assert.Equal(new string[] { "bActive:System.Boolean", "iCount:System.Int32",
                    "Name:System.String", "Size:System.Int32", "Changed", "Copy(sSource sTarget )", "Reset()" },
                    arrNodes.Select(n => n.Text));
                Assert.Equal(new string[] { "Whether the sample is active.", "Number of items.",
                    "Name of the sample.", string.Empty, "Raised when the sample changes.",
                    "Copies one file to another.", "Clears the sample." },
                    arrNodes.Select(n => n.ToolTipText));
            }
            finally
            {
                // Deleting the value leaves the key as the other Registry collection tests expect
                // it.
                ConfigTests.SetHostValue("InstallPath", null);
            }
        }
    }
}
