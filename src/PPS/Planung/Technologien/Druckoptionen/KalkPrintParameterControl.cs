/*
 * Shows calculation print options as a checkbox tree and turns the checked nodes into a bit flag.
 * FillKalkPrintView builds two top-level nodes, the technology position with one sub-position
 * child and the short text, and tags each node with a KalkPrintOptions value whose EnumWrapper ID
 * is the node's bit. Flag ORs together the IDs of the checked nodes, and its setter checks the
 * nodes from a mask. Flag indexes Nodes[0], Nodes[0].Nodes[0] and Nodes[1], so FillKalkPrintView
 * must run before it is used.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;


namespace PPS.Planung.Technologien.Druckoptionen
{
	public class KalkPrintParameterControl : FenvitoTreeView, IContentchangeableControl
	{
		private System.ComponentModel.Container components = null;

		public event System.EventHandler ContentChanged;

		/// <summary>
		/// True while the tree is being rebuilt or Flag is being set, so that AfterCheck does not
		/// raise ContentChanged for these changes made in code.
		/// </summary>
		private bool isLoading;

		#region Konstruktoren
		public KalkPrintParameterControl()
		{
			InitializeComponent();			
			
			// With no lines or plus/minus buttons, and with AfterCollapse expanding the tree
			// again, the tree always stays fully open.
			this.ShowLines = false;
			this.ShowRootLines = false;
			this.ShowPlusMinus = false;
			this.CheckBoxes = true;

			this.AfterCheck += new TreeViewEventHandler(KalkPrintParameterControl_AfterCheck);
			this.AfterCollapse +=new TreeViewEventHandler(KalkPrintParameterControl_AfterCollapse);
		}
		#endregion

		#region Methoden

		public void FillKalkPrintView() {
			this.isLoading = true;
			this.Nodes.Clear();

			TreeNode headerNode = new TreeNode(KalkPrintOptions.TechnologiePosition.Bezeichnung);
			headerNode.Tag = KalkPrintOptions.TechnologiePosition;
			TreeNode subNode1 = new TreeNode(KalkPrintOptions.UnterPositionen.Bezeichnung);
			subNode1.Tag = KalkPrintOptions.UnterPositionen;

			TreeNode kurztextNode = new TreeNode(KalkPrintOptions.TechnologieKurztext.Bezeichnung);
			kurztextNode.Tag = KalkPrintOptions.TechnologieKurztext;
			
			headerNode.Nodes.Add(subNode1);
			
			this.Nodes.Add(headerNode);
			this.Nodes.Add(kurztextNode);

			this.ExpandAll();

			this.isLoading = false;
		}

		#endregion

		#region Eigenschaften

		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Flag {
			get {
				int flag = 0;

				// For example, if the header and the short-text node are checked, the result is
				// the header ID OR the short-text ID, and the sub-position bit stays clear.
				if (this.Nodes[0].Checked) {
					flag |= ((EnumWrapper)this.Nodes[0].Tag).ID;
				}
				if (this.Nodes[0].Nodes[0].Checked) {
					flag |= ((EnumWrapper)this.Nodes[0].Nodes[0].Tag).ID;
				}
				if (this.Nodes[1].Checked) {
					flag |= ((EnumWrapper)this.Nodes[1].Tag).ID;
				}

				return flag;
			} set {
				  this.isLoading = true;
				  // Protected is switched off while the checkboxes are written and put back to its
				  // old value afterwards.
				  bool oldProtected = this.Protected;
				  this.Protected = false;
				  this.Nodes[0].Checked = ((value & ((EnumWrapper)this.Nodes[0].Tag).ID) == 0) ? false : true;
				  // Nodes are written in this order. If a mask holds only the sub-position bit,
				  // the header is first set to unchecked, then the child is checked, and
				  // AfterCheck checks the header again. The getter then also reports the header
				  // bit.
				  this.Nodes[0].Nodes[0].Checked = ((value & ((EnumWrapper)this.Nodes[0].Nodes[0].Tag).ID) == 0) ? false : true;
				  this.Nodes[1].Checked = ((value & ((EnumWrapper)this.Nodes[1].Tag).ID) == 0) ? false : true;
				this.Protected = oldProtected;	
				this.isLoading = false;
			}
		}
		#endregion

		#region Events

		private void KalkPrintParameterControl_AfterCheck(object sender, TreeViewEventArgs e) {
			// Checking a child also checks its parent, and unchecking a node unchecks its
			// children. Each of these assignments raises AfterCheck again, which adds further
			// ContentChanged calls.
			if (e.Node.Checked && e.Node.Parent != null) {
				e.Node.Parent.Checked = true;
			} else if (!e.Node.Checked) {
				foreach (TreeNode node in e.Node.Nodes) {
					node.Checked = false;
				}
			}

			System.Diagnostics.Debug.Assert(e.Node != null);


			// ContentChanged is raised only for user changes, not while isLoading is set.
			if (!this.isLoading && this.ContentChanged != null) {
				this.ContentChanged(this, EventArgs.Empty);
			}
		}


		private void KalkPrintParameterControl_AfterCollapse(object sender, TreeViewEventArgs e) {
			// Opens the tree again at once, so the sub-position checkbox can never be hidden.
			this.ExpandAll();

		}
		#endregion
		

		#region Dispose
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		
	}
}
