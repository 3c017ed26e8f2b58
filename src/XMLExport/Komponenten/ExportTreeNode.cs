/*
 * A WinForms tree node for the export tree that carries the .NET type of the member it stands for,
 * its Datentypart and a multiline flag alongside its Text. XMLNeu reads Text, type, dataType and
 * the child Nodes to decide whether a node is written as a single value or as a nested element.
 */
using System;
using System.Windows.Forms;
using XMLExport.Verarbeitung;

namespace XMLExport.Komponenten
{
    public class ExportTreeNode : TreeNode
    {
        private Type _dataType;
        private Datentypart _type;
        private bool _multiline;

        public Type dataType
        {
            get
            {
                return _dataType;
            }
            set
            {
                _dataType = value;
            }
        }

        public Datentypart type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public bool multiline
        {
            get
            {
                return _multiline;
            }
            set
            {
                _multiline = value;
            }
        }


        public ExportTreeNode()
            : base()
        {
        }

        public ExportTreeNode(String name, Type datatype, Datentypart type, bool multline)
        {
            // A null name throws here, because ToString is called on it.
            this.Text = name.ToString();
            dataType = datatype;
            this.type = type;
            multiline = multline;
        }

        /// <summary>
        /// Kopier-Konstruktor
        /// </summary>
        /// <param name="original"></param>
        public ExportTreeNode(ExportTreeNode original)
        {
            // Copies Text, Tag and the three export settings but not the child Nodes, so the copy
            // starts with no children.
            this.Text = original.Text;
            this.dataType = original.dataType;
            this.type = original.type;
            this.Tag = original.Tag;
            this.multiline = original.multiline;
        }
    }
}
