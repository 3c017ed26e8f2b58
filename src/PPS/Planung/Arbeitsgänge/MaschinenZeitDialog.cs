/*
 * Edits a machine's net processing time and, for workday, Saturday, Sunday and holiday, a
 * net/gross percentage together with the resulting gross time. Editing a percentage recomputes
 * gross as net divided by the ratio, while editing a gross time clamps it between net and 100
 * times net and derives the percentage back from it. The checkbox switches between manual mode,
 * where the stored ratios are shown and the fields unlock, and automatic mode, where every gross
 * time equals net at 100 %. The ratio fields and the reference unit einheit are shared by all
 * handlers, and ChangeUnit converts every time field into that unit. Callers set TSMasch and the
 * ratios before TSnettoEnabled, because the checkbox handler reads the net unit and shows the
 * stored ratios.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Dialog for a machine's net processing time (ucTSMasch) and, per day type, a net/gross ratio
	/// (dt* fields, in percent) with the resulting gross time (uc* fields). Gross = net / ratio, so
	/// the two views of each day type are kept in step by the Leave handlers.
	/// </summary>
	public class MaschinenZeitDialog : FenvitoDialog
	{
		private GroupBox groupBox;
		private EinheitenControl ucWerktag;
		private FenvitoLabel label9;
		/// <summary>
		/// Net time field, the only time field that starts unlocked; every gross value is derived
		/// from or checked against it.
		/// </summary>
		private EinheitenControl ucTSMasch;
		private FenvitoLabel fenvitoLabel1;
		private EinheitenControl ucFeiertag;
		private EinheitenControl ucSonntag;
		private EinheitenControl ucSamstag;
		private FenvitoCheckBox cbTSMaschBruttoNetto;
		private FenvitoLabel fenvitoLabel6;
		private FenvitoLabel fenvitoLabel5;
		private FenvitoLabel fenvitoLabel4;
		private FenvitoLabel fenvitoLabel2;
		private FenvitoLabel fenvitoLabel9;
		private FenvitoLabel fenvitoLabel10;
		private FenvitoLabel fenvitoLabel8;
		private FenvitoLabel fenvitoLabel7;
		private FenvitoLabel fenvitoLabel3;
		private DecimalTextBox dtSonntag;
		private DecimalTextBox dtFeiertag;
		private DecimalTextBox dtWerktag;
		private DecimalTextBox dtSamstag;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Stored as a fraction 0..1, not percent. Workday starts at 1 (100 %); the other day types
		/// start at 0, which means no gross time and a locked gross field.
		/// </summary>
		private decimal ratioWerktag= 1;

		/// <summary>
		/// Saturday ratio as a fraction, starting at 0 like Sunday and holiday below.
		/// </summary>
		private decimal ratioSamstag;

		private decimal ratioSonntag;

		private decimal ratioFeiertag;

		/// <summary>
		/// Reference unit shared by all time fields: set from TSMasch and the checkbox handler,
		/// changed when a Leave handler sees another unit, and used as the fallback when a field
		/// loses its unit.
		/// </summary>
		private Einheit einheit;

		public MaschinenZeitDialog()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Workday ratio as a fraction; values above 1 are cut to 1, so gross is never below net,
		/// e.g. 1.5 is stored as 1.
		/// </summary>
		public decimal RatioWerktag
		{
			get
			{
				return this.ratioWerktag;
			}
			set
			{
				// Workday ratio is never below 0.01, because gross = net / ratio must stay finite.
				// Example: 0.01 turns 2 h net into 200 h gross.
				this.ratioWerktag = Math.Max(0.01m, Math.Min(1, value));
			}
		}

		/// <summary>
		/// Values outside 0..1 are clamped, e.g. -0.2 becomes 0 and 1.3 becomes 1; the stored value
		/// reaches the fields only when the checkbox handler runs.
		/// </summary>
		public decimal RatioSamstag
		{
			get
			{
				return this.ratioSamstag;
			}
			set
			{
				// Zero is allowed for Saturday, Sunday and holiday and means that day type gets no
				// gross time (null).
				this.ratioSamstag = Math.Max(0, Math.Min(1, value));
			}
		}

		public decimal RatioSonntag
		{
			get
			{
				return this.ratioSonntag;
			}
			set
			{
				this.ratioSonntag = Math.Max(0, Math.Min(1, value));
			}
		}

		public decimal RatioFeiertag
		{
			get
			{
				return this.ratioFeiertag;
			}
			set
			{
				this.ratioFeiertag = Math.Max(0, Math.Min(1, value));
			}
		}

		/// <summary>
		/// Net time; setting it also resets the reference unit, so it belongs before
		/// TSnettoEnabled.
		/// </summary>
		public WertEinheit TSMasch
		{
			get
			{
				return this.ucTSMasch.WertEinheit;
			}
			set
			{
				// Stores a copy, and takes its unit as the reference unit that the other fields
				// get converted to.
				this.ucTSMasch.WertEinheit = new WertEinheit(value);
				this.einheit = this.ucTSMasch.WertEinheit.AktEinheit;
			}
		}

		/// <summary>
		/// True means the ratios are set by hand and the percentage and gross fields unlock.
		/// </summary>
		public bool TSnettoEnabled
		{
			get
			{
				return this.cbTSMaschBruttoNetto.Checked;
			}
			set
			{
				// Setting Checked to the value it already has raises no CheckedChanged, so the
				// handler is called by hand to bring the field states and values in line anyway.
				if (this.cbTSMaschBruttoNetto.Checked == value)
				{
					this.cbTSMaschBruttoNetto_CheckedChanged(null, null);
				}
				else
				{
					this.cbTSMaschBruttoNetto.Checked = value;
				}
			}
		}

		/// <summary>
		/// Runs on every checkbox change and from TSnettoEnabled; it sets the lock state of all
		/// eight dependent fields first, because the dt Leave handlers called below only act on
		/// unlocked fields.
		/// </summary>
		private void cbTSMaschBruttoNetto_CheckedChanged(object sender, EventArgs e)
		{
			// A day type whose ratio is 0 keeps its gross field locked even in manual mode, since
			// there is no gross value to edit.
			this.ucFeiertag.Protected = (!this.cbTSMaschBruttoNetto.Checked || this.ratioFeiertag == 0);
			this.ucSonntag.Protected = (!this.cbTSMaschBruttoNetto.Checked || this.ratioSonntag == 0);
			this.ucSamstag.Protected = (!this.cbTSMaschBruttoNetto.Checked || this.ratioSamstag == 0);
			this.ucWerktag.Protected = !this.cbTSMaschBruttoNetto.Checked;
			this.dtFeiertag.Protected = !this.cbTSMaschBruttoNetto.Checked;
			this.dtSonntag.Protected = !this.cbTSMaschBruttoNetto.Checked;
			this.dtSamstag.Protected = !this.cbTSMaschBruttoNetto.Checked;
			this.dtWerktag.Protected = !this.cbTSMaschBruttoNetto.Checked;
			// Resets the reference unit to the net unit, so a later ucTSMasch_Leave does not treat
			// the current unit as a change.
			this.einheit = this.ucTSMasch.WertEinheit.AktEinheit;
			if (this.cbTSMaschBruttoNetto.Checked)
			{
				// Shows the stored ratios as percent, then runs each Leave handler to recompute
				// the gross times from them. The dt fields must be unlocked just above, or the
				// handlers do nothing.
				this.dtFeiertag.Value = this.ratioFeiertag * 100m;
				this.dtSonntag.Value = this.ratioSonntag * 100m;
				this.dtSamstag.Value = this.ratioSamstag * 100m;
				this.dtWerktag.Value = this.ratioWerktag * 100m;
				// Example: ratioSamstag 0.5 with net 2 h shows 50 in dtSamstag, and
				// dtSamstag_Leave then sets Saturday gross to 4 h.
				this.dtFeiertag_Leave(null, null);
				this.dtSonntag_Leave(null, null);
				this.dtSamstag_Leave(null, null);
				this.dtWerktag_Leave(null, null);
				return;
			}
			// With manual ratios off, every day type is shown at 100 %, gross equal to net. The
			// stored ratios stay as they are, so they come back when the box is checked again.
			this.dtFeiertag.Value = 100.0m;
			this.dtSonntag.Value = 100.0m;
			this.dtSamstag.Value = 100.0m;
			this.dtWerktag.Value = 100.0m;
			// All four gross fields are given the net field's value, so gross equals net for every
			// day type.
			this.ucFeiertag.WertEinheit = this.ucTSMasch.WertEinheit;
			this.ucSonntag.WertEinheit = this.ucTSMasch.WertEinheit;
			this.ucSamstag.WertEinheit = this.ucTSMasch.WertEinheit;
			this.ucWerktag.WertEinheit = this.ucTSMasch.WertEinheit;
		}

		/// <summary>
		/// Turns the workday percentage into a ratio and a gross time; also called by the checkbox
		/// handler and after net or gross edits, with null arguments.
		/// </summary>
		private void dtWerktag_Leave(object sender, EventArgs e)
		{
			if (!this.dtWerktag.Protected)
			{
				// Workday is held at 1 % or more, matching the 0.01 floor of RatioWerktag.
				// Example: 0.5 becomes 1, which is a factor of 100 from net to gross.
				if (this.dtWerktag.Value < 1m)
				{
					this.dtWerktag.Value = 1m;
				}
				this.RatioWerktag = this.dtWerktag.Value / 100m;
                // Example: 80 % gives ratio 0.8, so net 4 h becomes 5 h gross.
                this.ucWerktag.WertEinheit = new WertEinheit(this.ucTSMasch.WertEinheit) / this.ratioWerktag;
			}
		}

		/// <summary>
		/// Same as the workday handler, except that 0 % is allowed and clears the gross field.
		/// </summary>
		private void dtSamstag_Leave(object sender, EventArgs e)
		{
			if (!this.dtSamstag.Protected)
			{
				// Values between 0 and 1 % are raised to 1 %. An exact 0 stays 0 and means "no
				// time on this day type".
				if (this.dtSamstag.Value > 0m && this.dtSamstag.Value < 1m)
				{
					this.dtSamstag.Value = 1m;
				}
				this.RatioSamstag = this.dtSamstag.Value / 100m;
				// A ratio of 0 clears the gross value instead of dividing by zero.
				this.ucSamstag.WertEinheit = ((this.ratioSamstag == 0m) ? null : (new WertEinheit(this.ucTSMasch.WertEinheit) / this.ratioSamstag));
				// Re-evaluated here because a ratio changing from 0 to nonzero must unlock the
				// gross field, and back to 0 must lock it again.
				this.ucSamstag.Protected = (!this.cbTSMaschBruttoNetto.Checked || this.ratioSamstag == 0m);
			}
		}

		/// <summary>
		/// Sunday counterpart of dtSamstag_Leave.
		/// </summary>
		private void dtSonntag_Leave(object sender, EventArgs e)
		{
			if (!this.dtSonntag.Protected)
			{
				if (this.dtSonntag.Value > 0m && this.dtSonntag.Value < 1m)
				{
					this.dtSonntag.Value = 1m;
				}
				this.RatioSonntag = this.dtSonntag.Value / 100m;
				this.ucSonntag.WertEinheit = ((this.ratioSonntag == 0m) ? null : (new WertEinheit(this.ucTSMasch.WertEinheit) / this.ratioSonntag));
				this.ucSonntag.Protected = (!this.cbTSMaschBruttoNetto.Checked || this.ratioSonntag == 0m);
			}
		}

		/// <summary>
		/// Holiday counterpart of dtSamstag_Leave.
		/// </summary>
		private void dtFeiertag_Leave(object sender, EventArgs e)
		{
			if (!this.dtFeiertag.Protected)
			{
				if (this.dtFeiertag.Value > 0m && this.dtFeiertag.Value < 1m)
				{
					this.dtFeiertag.Value = 1m;
				}
				this.RatioFeiertag = this.dtFeiertag.Value / 100m;
				this.ucFeiertag.WertEinheit = ((this.ratioFeiertag == 0m) ? null : (new WertEinheit(this.ucTSMasch.WertEinheit) / this.ratioFeiertag));
				this.ucFeiertag.Protected = (!this.cbTSMaschBruttoNetto.Checked || this.ratioFeiertag == 0m);
			}
		}

		/// <summary>
		/// Runs when the net field is left; it first makes sure net has a value and a unit, since
		/// every other handler reads both.
		/// </summary>
		private void ucTSMasch_Leave(object sender, EventArgs e)
		{
			if (this.ucTSMasch.WertEinheit == null)
			{
				// An empty net field becomes 0 in unit 13, so the code below always has a value to
				// work with.
				this.ucTSMasch.WertEinheit = new WertEinheit(0m, Einheiten.GetEinheitByID(13));
			}
			if (this.ucTSMasch.WertEinheit.AktEinheit == null)
			{
				// If the unit is missing, the value is kept and the last known reference unit is
				// used.
				this.ucTSMasch.WertEinheit = new WertEinheit(this.ucTSMasch.WertEinheit.Wert, this.einheit);
			}
			// In manual mode the percentages stay fixed and the gross times follow net, e.g. net
			// raised from 2 h to 3 h at 50 % moves gross from 4 h to 6 h.
			if (this.cbTSMaschBruttoNetto.Checked)
			{
				this.dtFeiertag_Leave(null, null);
				this.dtSonntag_Leave(null, null);
				this.dtSamstag_Leave(null, null);
				this.dtWerktag_Leave(null, null);
				// Converts all fields when the net unit changed. This runs after the gross values
				// are recomputed, so they are converted along with the rest.
				if (this.einheit.ID != this.ucTSMasch.WertEinheit.AktEinheit.ID)
				{
					this.einheit = this.ucTSMasch.WertEinheit.AktEinheit;
					ChangeUnit();
					return;
				}
			}
			else
			{
				// In automatic mode gross simply mirrors net for every day type.
				this.ucFeiertag.WertEinheit = this.ucTSMasch.WertEinheit;
				this.ucSonntag.WertEinheit = this.ucTSMasch.WertEinheit;
				this.ucSamstag.WertEinheit = this.ucTSMasch.WertEinheit;
				this.ucWerktag.WertEinheit = this.ucTSMasch.WertEinheit;
			}
		}

		/// <summary>
		/// Reverse direction: the user edits a gross time and the ratio is derived from it. The
		/// Saturday, Sunday and holiday handlers work the same way.
		/// </summary>
		private void ucWerktag_Leave(object sender, EventArgs e)
		{
			if (this.ucWerktag.Protected)
			{
				return;
			}
			if (this.ucWerktag.WertEinheit == null)
			{
				// A cleared gross field is rebuilt from the current percentage.
				this.dtWerktag_Leave(null, null);
				return;
			}
			if (this.ucWerktag.WertEinheit.AktEinheit == null)
			{
				// A gross value that lost its unit is read in the reference unit, as for the net
				// field.
				this.ucWerktag.WertEinheit = new WertEinheit(this.ucWerktag.WertEinheit.Wert, this.einheit);
			}
			// A unit picked in this field becomes the reference unit for all fields.
			if (this.einheit.ID != this.ucWerktag.WertEinheit.AktEinheit.ID)
			{
				this.einheit = this.ucWerktag.WertEinheit.AktEinheit;
				this.ChangeUnit();
			}
			// Gross is clamped to between 1× and 100× net, which is a ratio between 100 % and 1 %.
			// Example: net 2 h with gross 1 h becomes 2 h; with gross 500 h it becomes 200 h.
			if (this.ucWerktag.WertEinheit.Wert < this.ucTSMasch.WertEinheit.Wert || this.ucWerktag.WertEinheit.Wert > this.ucTSMasch.WertEinheit.Wert * 100m)
			{
				// Clamping uses values already converted by ChangeUnit above, so net and gross are
				// compared in the same unit.
				this.ucWerktag.WertEinheit = new WertEinheit(Math.Min(this.ucTSMasch.WertEinheit.Wert * 100m, Math.Max(this.ucTSMasch.WertEinheit.Wert, this.ucWerktag.WertEinheit.Wert)), this.einheit);
			}
			// A gross value of 0 (possible when net is 0) would divide by zero, so the percentage
			// is left as it is.
			if (this.ucWerktag.WertEinheit.Wert > 0m)
			{
                // Example: net 2 h and gross 8 h give 25 %. Only the percentage field is set; the
                // stored ratio follows when dtWerktag_Leave next runs, for instance from the
                // checkbox handler or a net edit.
                this.dtWerktag.Value = this.ucTSMasch.WertEinheit.Wert / this.ucWerktag.WertEinheit.Wert * 100m;
			}
		}

		/// <summary>
		/// Saturday counterpart of ucWerktag_Leave; with a ratio of 0 the field is Protected, so
		/// the handler returns at once.
		/// </summary>
		private void ucSamstag_Leave(object sender, EventArgs e)
		{
			if (this.ucSamstag.Protected)
			{
				return;
			}
			if (this.ucSamstag.WertEinheit == null)
			{
				// A cleared Saturday gross is rebuilt from the percentage, or stays null if the
				// percentage is 0.
				this.dtSamstag_Leave(null, null);
				return;
			}
			if (this.ucSamstag.WertEinheit.AktEinheit == null)
			{
				this.ucSamstag.WertEinheit = new WertEinheit(this.ucSamstag.WertEinheit.Wert, this.einheit);
			}
			if (this.einheit.ID != this.ucSamstag.WertEinheit.AktEinheit.ID)
			{
				this.einheit = this.ucSamstag.WertEinheit.AktEinheit;
				this.ChangeUnit();
			}
			if (this.ucSamstag.WertEinheit.Wert < this.ucTSMasch.WertEinheit.Wert || this.ucSamstag.WertEinheit.Wert > this.ucTSMasch.WertEinheit.Wert * 100m)
			{
				this.ucSamstag.WertEinheit = new WertEinheit(Math.Min(this.ucTSMasch.WertEinheit.Wert * 100m, Math.Max(this.ucTSMasch.WertEinheit.Wert, this.ucSamstag.WertEinheit.Wert)), this.einheit);
			}
			if (this.ucSamstag.WertEinheit.Wert > 0m)
			{
				this.dtSamstag.Value = this.ucTSMasch.WertEinheit.Wert / this.ucSamstag.WertEinheit.Wert * 100m;
			}
		}

		/// <summary>
		/// Sunday counterpart of ucWerktag_Leave, with the same handling of a cleared field and of
		/// a ratio of 0.
		/// </summary>
		private void ucSonntag_Leave(object sender, EventArgs e)
		{
			if (this.ucSonntag.Protected)
			{
				return;
			}
			if (this.ucSonntag.WertEinheit == null)
			{
				this.dtSonntag_Leave(null, null);
				return;
			}
			if (this.ucSonntag.WertEinheit.AktEinheit == null)
			{
				this.ucSonntag.WertEinheit = new WertEinheit(this.ucSonntag.WertEinheit.Wert, this.einheit);
			}
			if (this.einheit.ID != this.ucSonntag.WertEinheit.AktEinheit.ID)
			{
				this.einheit = this.ucSonntag.WertEinheit.AktEinheit;
				this.ChangeUnit();
			}
			if (this.ucSonntag.WertEinheit.Wert < this.ucTSMasch.WertEinheit.Wert || this.ucSonntag.WertEinheit.Wert > this.ucTSMasch.WertEinheit.Wert * 100m)
			{
				this.ucSonntag.WertEinheit = new WertEinheit(Math.Min(this.ucTSMasch.WertEinheit.Wert * 100m, Math.Max(this.ucTSMasch.WertEinheit.Wert, this.ucSonntag.WertEinheit.Wert)), this.einheit);
			}
			if (this.ucSonntag.WertEinheit.Wert > 0m)
			{
				this.dtSonntag.Value = this.ucTSMasch.WertEinheit.Wert / this.ucSonntag.WertEinheit.Wert * 100m;
			}
		}

		/// <summary>
		/// Holiday counterpart of ucWerktag_Leave, with the same handling of a cleared field and of
		/// a ratio of 0.
		/// </summary>
		private void ucFeiertag_Leave(object sender, EventArgs e)
		{
			if (this.ucFeiertag.Protected)
			{
				return;
			}
			if (this.ucFeiertag.WertEinheit == null)
			{
				this.dtFeiertag_Leave(null, null);
				return;
			}
			if (this.ucFeiertag.WertEinheit.AktEinheit == null)
			{
				this.ucFeiertag.WertEinheit = new WertEinheit(this.ucFeiertag.WertEinheit.Wert, this.einheit);
			}
			if (this.einheit.ID != this.ucFeiertag.WertEinheit.AktEinheit.ID)
			{
				this.einheit = this.ucFeiertag.WertEinheit.AktEinheit;
				this.ChangeUnit();
			}
			if (this.ucFeiertag.WertEinheit.Wert < this.ucTSMasch.WertEinheit.Wert || this.ucFeiertag.WertEinheit.Wert > this.ucTSMasch.WertEinheit.Wert * 100m)
			{
				this.ucFeiertag.WertEinheit = new WertEinheit(Math.Min(this.ucTSMasch.WertEinheit.Wert * 100m, Math.Max(this.ucTSMasch.WertEinheit.Wert, this.ucFeiertag.WertEinheit.Wert)), this.einheit);
			}
			if (this.ucFeiertag.WertEinheit.Wert > 0m)
			{
				this.dtFeiertag.Value = this.ucTSMasch.WertEinheit.Wert / this.ucFeiertag.WertEinheit.Wert * 100m;
			}
		}

		/// <summary>
		/// Converts every non-null time field into this.einheit. A null gross field, meaning ratio
		/// 0, stays null.
		/// </summary>
		private void ChangeUnit()
		{
			// Net is converted too, so the gross handlers compare like with like, e.g. net 2 h and
			// gross 180 min become 120 min and 180 min.
			this.ucTSMasch.WertEinheit = new WertEinheit(this.ucTSMasch.WertEinheit.GetConverted(this.einheit));
			if (this.ucWerktag.WertEinheit != null)
			{
				this.ucWerktag.WertEinheit = new WertEinheit(this.ucWerktag.WertEinheit.GetConverted(this.einheit));
			}
			if (this.ucSamstag.WertEinheit != null)
			{
				this.ucSamstag.WertEinheit = new WertEinheit(this.ucSamstag.WertEinheit.GetConverted(this.einheit));
			}
			if (this.ucSonntag.WertEinheit != null)
			{
				this.ucSonntag.WertEinheit = new WertEinheit(this.ucSonntag.WertEinheit.GetConverted(this.einheit));
			}
			if (this.ucFeiertag.WertEinheit != null)
			{
				this.ucFeiertag.WertEinheit = new WertEinheit(this.ucFeiertag.WertEinheit.GetConverted(this.einheit));
			}
		}

		/// <summary>
		/// Disposes the component container when present, then the base dialog.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and wires each dt and uc field's Leave handler and the checkbox's
		/// CheckedChanged; the percentage and gross fields start Protected, and the percentage
		/// fields also start ReadOnly, until the checkbox handler unlocks them.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox = new GroupBox();
			this.fenvitoLabel9 = new FenvitoLabel();
			this.fenvitoLabel10 = new FenvitoLabel();
			this.fenvitoLabel8 = new FenvitoLabel();
			this.fenvitoLabel7 = new FenvitoLabel();
			this.fenvitoLabel3 = new FenvitoLabel();
			this.dtSonntag = new DecimalTextBox();
			this.dtFeiertag = new DecimalTextBox();
			this.dtWerktag = new DecimalTextBox();
			this.dtSamstag = new DecimalTextBox();
			this.fenvitoLabel6 = new FenvitoLabel();
			this.fenvitoLabel5 = new FenvitoLabel();
			this.fenvitoLabel4 = new FenvitoLabel();
			this.fenvitoLabel2 = new FenvitoLabel();
			this.fenvitoLabel1 = new FenvitoLabel();
			this.ucFeiertag = new EinheitenControl();
			this.ucSonntag = new EinheitenControl();
			this.ucSamstag = new EinheitenControl();
			this.ucWerktag = new EinheitenControl();
			this.cbTSMaschBruttoNetto = new FenvitoCheckBox();
			this.label9 = new FenvitoLabel();
			this.ucTSMasch = new EinheitenControl();
			this.groupBox.SuspendLayout();
			base.SuspendLayout();
			this.groupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.groupBox.Controls.Add(this.fenvitoLabel9);
			this.groupBox.Controls.Add(this.fenvitoLabel10);
			this.groupBox.Controls.Add(this.fenvitoLabel8);
			this.groupBox.Controls.Add(this.fenvitoLabel7);
			this.groupBox.Controls.Add(this.fenvitoLabel3);
			this.groupBox.Controls.Add(this.dtSonntag);
			this.groupBox.Controls.Add(this.dtFeiertag);
			this.groupBox.Controls.Add(this.dtWerktag);
			this.groupBox.Controls.Add(this.dtSamstag);
			this.groupBox.Controls.Add(this.fenvitoLabel6);
			this.groupBox.Controls.Add(this.fenvitoLabel5);
			this.groupBox.Controls.Add(this.fenvitoLabel4);
			this.groupBox.Controls.Add(this.fenvitoLabel2);
			this.groupBox.Controls.Add(this.fenvitoLabel1);
			this.groupBox.Controls.Add(this.ucFeiertag);
			this.groupBox.Controls.Add(this.ucSonntag);
			this.groupBox.Controls.Add(this.ucSamstag);
			this.groupBox.Controls.Add(this.ucWerktag);
			this.groupBox.Controls.Add(this.cbTSMaschBruttoNetto);
			this.groupBox.Controls.Add(this.label9);
			this.groupBox.Controls.Add(this.ucTSMasch);
			this.groupBox.Location = new Point(0, 0);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new Size(390, 214);
			this.groupBox.TabIndex = 1001;
			this.groupBox.TabStop = false;
			this.fenvitoLabel9.AutoSize = true;
			this.fenvitoLabel9.Location = new Point(312, 188);
			this.fenvitoLabel9.Name = "fenvitoLabel9";
			this.fenvitoLabel9.Size = new Size(18, 15);
			this.fenvitoLabel9.TabIndex = 45;
			this.fenvitoLabel9.Text = "%";
			this.fenvitoLabel9.TextAlign = ContentAlignment.MiddleLeft;
			this.fenvitoLabel10.AutoSize = true;
			this.fenvitoLabel10.Location = new Point(312, 160);
			this.fenvitoLabel10.Name = "fenvitoLabel10";
			this.fenvitoLabel10.Size = new Size(18, 15);
			this.fenvitoLabel10.TabIndex = 44;
			this.fenvitoLabel10.Text = "%";
			this.fenvitoLabel10.TextAlign = ContentAlignment.MiddleLeft;
			this.fenvitoLabel8.AutoSize = true;
			this.fenvitoLabel8.Location = new Point(312, 132);
			this.fenvitoLabel8.Name = "fenvitoLabel8";
			this.fenvitoLabel8.Size = new Size(18, 15);
			this.fenvitoLabel8.TabIndex = 43;
			this.fenvitoLabel8.Text = "%";
			this.fenvitoLabel8.TextAlign = ContentAlignment.MiddleLeft;
			this.fenvitoLabel7.AutoSize = true;
			this.fenvitoLabel7.Location = new Point(312, 104);
			this.fenvitoLabel7.Name = "fenvitoLabel7";
			this.fenvitoLabel7.Size = new Size(18, 15);
			this.fenvitoLabel7.TabIndex = 42;
			this.fenvitoLabel7.Text = "%";
			this.fenvitoLabel7.TextAlign = ContentAlignment.MiddleLeft;
			this.fenvitoLabel3.AutoSize = true;
			this.fenvitoLabel3.Location = new Point(240, 76);
			this.fenvitoLabel3.Name = "fenvitoLabel3";
			this.fenvitoLabel3.Size = new Size(142, 15);
			this.fenvitoLabel3.TabIndex = 41;
			this.fenvitoLabel3.Text = "Netto / Brutto - Verhältnis";
			this.fenvitoLabel3.TextAlign = ContentAlignment.MiddleLeft;
			this.dtSonntag.BackColor = Color.Beige;
			this.dtSonntag.ForeColor = SystemColors.ControlText;
			this.dtSonntag.Format = "n4";
			this.dtSonntag.Location = new Point(240, 156);
			this.dtSonntag.MaxValue = new decimal(new int[]
			{
				10000,
				0,
				0,
				131072
			});
			this.dtSonntag.MinValue = new decimal(new int[]
			{
				0,
				0,
				0,
				0
			});
			this.dtSonntag.Name = "dtSonntag";
			this.dtSonntag.Protected = true;
			this.dtSonntag.ReadOnly = true;
			this.dtSonntag.Size = new Size(68, 21);
			this.dtSonntag.TabIndex = 8;
			this.dtSonntag.TabStop = false;
			this.dtSonntag.Value = new decimal(new int[]
			{
				0,
				0,
				0,
				262144
			});
			this.dtSonntag.Leave += this.dtSonntag_Leave;
			this.dtFeiertag.BackColor = Color.Beige;
			this.dtFeiertag.ForeColor = SystemColors.ControlText;
			this.dtFeiertag.Format = "n4";
			this.dtFeiertag.Location = new Point(240, 184);
			this.dtFeiertag.MaxValue = new decimal(new int[]
			{
				10000,
				0,
				0,
				131072
			});
			this.dtFeiertag.MinValue = new decimal(new int[]
			{
				0,
				0,
				0,
				0
			});
			this.dtFeiertag.Name = "dtFeiertag";
			this.dtFeiertag.Protected = true;
			this.dtFeiertag.ReadOnly = true;
			this.dtFeiertag.Size = new Size(68, 21);
			this.dtFeiertag.TabIndex = 10;
			this.dtFeiertag.TabStop = false;
			this.dtFeiertag.Value = new decimal(new int[]
			{
				0,
				0,
				0,
				262144
			});
			this.dtFeiertag.Leave += this.dtFeiertag_Leave;
			this.dtWerktag.BackColor = Color.Beige;
			this.dtWerktag.ForeColor = SystemColors.ControlText;
			this.dtWerktag.Format = "n4";
			this.dtWerktag.Location = new Point(240, 100);
			this.dtWerktag.MaxValue = new decimal(new int[]
			{
				10000,
				0,
				0,
				131072
			});
			this.dtWerktag.MinValue = new decimal(new int[]
			{
				100,
				0,
				0,
				131072
			});
			this.dtWerktag.Name = "dtWerktag";
			this.dtWerktag.Protected = true;
			this.dtWerktag.ReadOnly = true;
			this.dtWerktag.Size = new Size(68, 21);
			this.dtWerktag.TabIndex = 4;
			this.dtWerktag.TabStop = false;
			this.dtWerktag.Value = new decimal(new int[]
			{
				1000000,
				0,
				0,
				262144
			});
			this.dtWerktag.Leave += this.dtWerktag_Leave;
			this.dtSamstag.BackColor = Color.Beige;
			this.dtSamstag.ForeColor = SystemColors.ControlText;
			this.dtSamstag.Format = "n4";
			this.dtSamstag.Location = new Point(240, 128);
			this.dtSamstag.MaxValue = new decimal(new int[]
			{
				10000,
				0,
				0,
				131072
			});
			this.dtSamstag.MinValue = new decimal(new int[]
			{
				0,
				0,
				0,
				0
			});
			this.dtSamstag.Name = "dtSamstag";
			this.dtSamstag.Protected = true;
			this.dtSamstag.ReadOnly = true;
			this.dtSamstag.Size = new Size(68, 21);
			this.dtSamstag.TabIndex = 6;
			this.dtSamstag.TabStop = false;
			this.dtSamstag.Value = new decimal(new int[]
			{
				0,
				0,
				0,
				262144
			});
			this.dtSamstag.Leave += this.dtSamstag_Leave;
			this.fenvitoLabel6.AutoSize = true;
			this.fenvitoLabel6.Location = new Point(12, 188);
			this.fenvitoLabel6.Name = "fenvitoLabel6";
			this.fenvitoLabel6.Size = new Size(52, 15);
			this.fenvitoLabel6.TabIndex = 35;
			this.fenvitoLabel6.Text = "Feiertag";
			this.fenvitoLabel6.TextAlign = ContentAlignment.MiddleLeft;
			this.fenvitoLabel5.AutoSize = true;
			this.fenvitoLabel5.Location = new Point(12, 160);
			this.fenvitoLabel5.Name = "fenvitoLabel5";
			this.fenvitoLabel5.Size = new Size(53, 15);
			this.fenvitoLabel5.TabIndex = 34;
			this.fenvitoLabel5.Text = "Sonntag";
			this.fenvitoLabel5.TextAlign = ContentAlignment.MiddleLeft;
			this.fenvitoLabel4.AutoSize = true;
			this.fenvitoLabel4.Location = new Point(12, 132);
			this.fenvitoLabel4.Name = "fenvitoLabel4";
			this.fenvitoLabel4.Size = new Size(57, 15);
			this.fenvitoLabel4.TabIndex = 33;
			this.fenvitoLabel4.Text = "Samstag";
			this.fenvitoLabel4.TextAlign = ContentAlignment.MiddleLeft;
			this.fenvitoLabel2.AutoSize = true;
			this.fenvitoLabel2.Location = new Point(12, 104);
			this.fenvitoLabel2.Name = "fenvitoLabel2";
			this.fenvitoLabel2.Size = new Size(52, 15);
			this.fenvitoLabel2.TabIndex = 32;
			this.fenvitoLabel2.Text = "Werktag";
			this.fenvitoLabel2.TextAlign = ContentAlignment.MiddleLeft;
			this.fenvitoLabel1.AutoSize = true;
			this.fenvitoLabel1.Location = new Point(12, 76);
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new Size(39, 15);
			this.fenvitoLabel1.TabIndex = 29;
			this.fenvitoLabel1.Text = "Brutto";
			this.fenvitoLabel1.TextAlign = ContentAlignment.MiddleLeft;
			this.ucFeiertag.ComboboxProtected = true;
			this.ucFeiertag.EinheitenListe = null;
			this.ucFeiertag.Location = new Point(84, 184);
			this.ucFeiertag.Name = "ucFeiertag";
			this.ucFeiertag.Protected = true;
			this.ucFeiertag.Size = new Size(136, 24);
			this.ucFeiertag.TabIndex = 9;
			this.ucFeiertag.TbWertForeColor = SystemColors.ControlText;
			this.ucFeiertag.TextboxProtected = true;
			this.ucFeiertag.TextboxProtectedSperre = false;
			this.ucFeiertag.Leave += this.ucFeiertag_Leave;
			this.ucSonntag.ComboboxProtected = true;
			this.ucSonntag.EinheitenListe = null;
			this.ucSonntag.Location = new Point(84, 156);
			this.ucSonntag.Name = "ucSonntag";
			this.ucSonntag.Protected = true;
			this.ucSonntag.Size = new Size(136, 24);
			this.ucSonntag.TabIndex = 7;
			this.ucSonntag.TbWertForeColor = SystemColors.ControlText;
			this.ucSonntag.TextboxProtected = true;
			this.ucSonntag.TextboxProtectedSperre = false;
			this.ucSonntag.Leave += this.ucSonntag_Leave;
			this.ucSamstag.ComboboxProtected = true;
			this.ucSamstag.EinheitenListe = null;
			this.ucSamstag.Location = new Point(84, 128);
			this.ucSamstag.Name = "ucSamstag";
			this.ucSamstag.Protected = true;
			this.ucSamstag.Size = new Size(136, 24);
			this.ucSamstag.TabIndex = 5;
			this.ucSamstag.TbWertForeColor = SystemColors.ControlText;
			this.ucSamstag.TextboxProtected = true;
			this.ucSamstag.TextboxProtectedSperre = false;
			this.ucSamstag.Leave += this.ucSamstag_Leave;
			this.ucWerktag.ComboboxProtected = true;
			this.ucWerktag.EinheitenListe = null;
			this.ucWerktag.Location = new Point(84, 100);
			this.ucWerktag.Name = "ucWerktag";
			this.ucWerktag.Protected = true;
			this.ucWerktag.Size = new Size(136, 24);
			this.ucWerktag.TabIndex = 3;
			this.ucWerktag.TbWertForeColor = SystemColors.ControlText;
			this.ucWerktag.TextboxProtected = true;
			this.ucWerktag.TextboxProtectedSperre = false;
			this.ucWerktag.Leave += this.ucWerktag_Leave;
			this.cbTSMaschBruttoNetto.AutoSize = true;
			this.cbTSMaschBruttoNetto.Location = new Point(12, 16);
			this.cbTSMaschBruttoNetto.Name = "cbTSMaschBruttoNetto";
			this.cbTSMaschBruttoNetto.Size = new Size(324, 19);
			this.cbTSMaschBruttoNetto.TabIndex = 1;
			this.cbTSMaschBruttoNetto.Text = "Verhältnis Brutto/Netto für TS Masch manuell festlegen";
			this.cbTSMaschBruttoNetto.UseVisualStyleBackColor = true;
			this.cbTSMaschBruttoNetto.CheckedChanged += this.cbTSMaschBruttoNetto_CheckedChanged;
			this.label9.AutoSize = true;
			this.label9.Location = new Point(12, 48);
			this.label9.Name = "label9";
			this.label9.Size = new Size(36, 15);
			this.label9.TabIndex = 24;
			this.label9.Text = "Netto";
			this.label9.TextAlign = ContentAlignment.MiddleLeft;
			this.ucTSMasch.ComboboxProtected = false;
			this.ucTSMasch.EinheitenListe = null;
			this.ucTSMasch.Location = new Point(84, 44);
			this.ucTSMasch.Name = "ucTSMasch";
			this.ucTSMasch.Protected = false;
			this.ucTSMasch.Size = new Size(136, 24);
			this.ucTSMasch.TabIndex = 2;
			this.ucTSMasch.TbWertForeColor = SystemColors.ControlText;
			this.ucTSMasch.TextboxProtected = false;
			this.ucTSMasch.TextboxProtectedSperre = false;
			this.ucTSMasch.Leave += this.ucTSMasch_Leave;
			base.AutoScaleDimensions = new SizeF(7f, 15f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(392, 255);
			base.Controls.Add(this.groupBox);
			base.Name = "MaschinenZeitDialog";
			this.Text = "Bearbeitungszeit Maschine";
			base.Controls.SetChildIndex(this.groupBox, 0);
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
