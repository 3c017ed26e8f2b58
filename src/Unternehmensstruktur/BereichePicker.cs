/*
 * A picker control for choosing a company area (Bereich), showing the area's full path in the
 * description box. All setters route through the Bereich property, which updates the display and
 * raises the selection-changed event. Typed input is never resolved, because PickerValidating does
 * nothing; the selection changes only through the search dialog or code.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;


namespace Unternehmensstruktur
{
	public class BereichePicker : WindowsControlLibrary.BasePicker, IBereichsPicker
	{
		private System.ComponentModel.IContainer components;
		private Bereich bereich;

		public BereichePicker()
            : base(true)
		{
			InitializeComponent();

			tbNummer.Dock=DockStyle.Fill;
			buSuchen.Dock=DockStyle.Right;
		}

		public override int DatensatzID
		{
			get
			{
				return DatensatzToolkit.GetNullSafeID(Bereich);
			}
			set
			{
				// Same path as BereichsID: a valid ID loads the area, anything else clears it.
				if(DatensatzToolkit.IsValidID(value))
					Bereich=new Bereich(User, value);
				else
					Bereich=null;
			}
		}

		/// <summary>
		/// Hidden keeps the designer from writing this value into generated code.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Bereich Bereich
		{
			get {return bereich;}
			set
			{
				if (value!=null) 
				{
					bereich = value;
					// Shows the full path built by Bereich.FullPath in the description box, and
					// leaves the number box unchanged.
					tbBezeichnung.Text=Bereich.FullPath(User, value.BereichID);
				} 
				else 
				{
					// With null, both boxes are reset before the event fires.
					tbNummer.Text=Fenvito.Globalization.Sprachtools.Translate("");
					tbBezeichnung.Text=Fenvito.Globalization.Sprachtools.Translate("");
				}
				bereich=value;
				OnAuswahlGeändert();
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int BereichsID
		{
			get {return DatensatzToolkit.GetNullSafeID(Bereich);}
			set
			{
				if(DatensatzToolkit.IsValidID(value))
				{
					Bereich=new Bereich(User, value);
				}
				else
				{
					Bereich=null;
				}
				// OnAuswahlGeändert already fires inside the Bereich setter.
			}
		}

		protected override bool Suchen()
		{
			using(UnternehmensstrukturFormular dlg=new UnternehmensstrukturFormular(User,true))
			{
				DialogResult res=dlg.ShowDialog();
				if(res==DialogResult.OK)
				{
					// OK adopts the chosen area. Abort clears the selection and also counts as a
					// pick, while any other result changes nothing.
					Bereich=dlg.aktBereich;
					return true;
				}
				else if(res==DialogResult.Abort)
				{
					Bereich=null;
					return true;
				}
				return false;
			}
		}

		protected override void PickerValidating()
		{
			
		}

		public override bool Protected
		{
			get
			{
				return base.Protected;
			}
			set
			{
				base.Protected=value;
				// The number box stays protected even when the value is false, so it can never be
				// edited as free text.
				tbNummer.Protected=true;
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			// 
			// BereichePicker
			// 
			this.Name = "BereichePicker";
			this.Size = new System.Drawing.Size(176, 24);

		}
		#endregion

		
	}

}
