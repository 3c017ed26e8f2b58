using WindowsControlLibrary;

namespace PPS.Enumerations
{
	/// <summary>
	/// States of a row in the calculation's position chooser (KalkulationsChoozer): what kind of
	/// position it is (AG operation, BG sub-assembly, MAT material, FL outsourced article), whether
	/// it is optional and chosen, which ways of making it are offered (el in-house, fl outsourced,
	/// ek stock/purchase) and which one is chosen (…Selected). The ID is also the index of the
	/// row's picture in the chooser's grid image list.
	/// </summary>
	public class KalkulationStati : EnumWrapper
	{
		public static readonly KalkulationStati AG_nonOptional_el_elSelected = new KalkulationStati(0, "AG_nonOptional_el_elSelected");
		public static readonly KalkulationStati AG_nonOptional_fl_flSelected = new KalkulationStati(1, "AG_nonOptional_fl_flSelected");
		public static readonly KalkulationStati AG_nonOptional_el_fl = new KalkulationStati(2, "AG_nonOptional_el_fl");
		public static readonly KalkulationStati AG_nonOptional_el_fl_elSelected = new KalkulationStati(3, "AG_nonOptional_el_fl_elSelected");
		public static readonly KalkulationStati AG_nonOptional_el_fl_flSelected = new KalkulationStati(4, "AG_nonOptional_el_fl_flSelected");
		public static readonly KalkulationStati AG_optional_nonSelected_el = new KalkulationStati(5, "AG_optional_nonSelected_el");
		public static readonly KalkulationStati AG_optional_nonSelected_fl = new KalkulationStati(6, "AG_optional_nonSelected_fl");
		public static readonly KalkulationStati AG_optional_nonSelected_el_fl = new KalkulationStati(7, "AG_optional_nonSelected_el_fl");
		public static readonly KalkulationStati AG_optional_selected_el_elSelected = new KalkulationStati(8, "AG_optional_selected_el_elSelected");
		public static readonly KalkulationStati AG_optional_selected_fl_flSelected = new KalkulationStati(9, "AG_optional_selected_fl_flSelected");
		public static readonly KalkulationStati AG_optional_selected_el_fl = new KalkulationStati(10, "AG_optional_selected_el_fl");
		public static readonly KalkulationStati AG_optional_selected_el_fl_elSelected = new KalkulationStati(11, "AG_optional_selected_el_fl_elSelected");
		public static readonly KalkulationStati AG_optional_selected_el_fl_flSelected = new KalkulationStati(12, "AG_optional_selected_el_fl_flSelected");

		public static readonly KalkulationStati BG_nonOptional_el_elSelected = new KalkulationStati(13, "BG_nonOptional_el_elSelected");
		public static readonly KalkulationStati BG_nonOptional_ek_ekSelected = new KalkulationStati(14, "BG_nonOptional_ek_ekSelected");
		public static readonly KalkulationStati BG_nonOptional_el_ek = new KalkulationStati(15, "BG_nonOptional_el_ek");
		public static readonly KalkulationStati BG_nonOptional_el_ek_elSelected = new KalkulationStati(16, "BG_nonOptional_el_ek_elSelected");
		public static readonly KalkulationStati BG_nonOptional_el_ek_ekSelected = new KalkulationStati(17, "BG_nonOptional_el_ek_ekSelected");
		public static readonly KalkulationStati BG_optional_nonSelected_el = new KalkulationStati(18, "BG_optional_nonSelected_el");
		public static readonly KalkulationStati BG_optional_nonSelected_ek = new KalkulationStati(19, "BG_optional_nonSelected_ek");
		public static readonly KalkulationStati BG_optional_nonSelected_el_ek = new KalkulationStati(20, "BG_optional_nonSelected_el_ek");
		public static readonly KalkulationStati BG_optional_selected_el_elSelected = new KalkulationStati(21, "BG_optional_selected_el_elSelected");
		public static readonly KalkulationStati BG_optional_selected_ek_ekSelected = new KalkulationStati(22, "BG_optional_selected_ek_ekSelected");
		public static readonly KalkulationStati BG_optional_selected_el_ek = new KalkulationStati(23, "BG_optional_selected_el_ek");
		public static readonly KalkulationStati BG_optional_selected_el_ek_elSelected = new KalkulationStati(24, "BG_optional_selected_el_ek_elSelected");
		public static readonly KalkulationStati BG_optional_selected_el_ek_ekSelected = new KalkulationStati(25, "BG_optional_selected_el_ek_ekSelected");

		public static readonly KalkulationStati MAT_nonOptional = new KalkulationStati(26, "MAT_nonOptional");
		public static readonly KalkulationStati MAT_optional_nonSelected = new KalkulationStati(27, "MAT_optional_nonSelected");
		public static readonly KalkulationStati MAT_optional_selected = new KalkulationStati(28, "MAT_optional_selected");

		public static readonly KalkulationStati FL_selected = new KalkulationStati(29, "FL_selected");

		private KalkulationStati(int val, string bez) : base(val, bez) {}

		public static KalkulationStati GetByID(int val)
		{
			return (KalkulationStati)EnumWrapper.GetByID(typeof(KalkulationStati), val);
		}

		private bool IstAG { get { return Bezeichnung.StartsWith("AG_"); } }
		private bool IstBG { get { return Bezeichnung.StartsWith("BG_"); } }
		private bool Optional { get { return Bezeichnung.Contains("_optional_"); } }
		private bool NichtGewählt { get { return Bezeichnung.Contains("_nonSelected"); } }
		/// <summary>A way of making is chosen (in-house, outsourced or stock/purchase).</summary>
		private bool ArtGewählt { get { return Bezeichnung.EndsWith("Selected") && !Bezeichnung.EndsWith("_nonSelected"); } }

		/// <summary>The user can still change something on the row (switch it on/off or choose the way of making).</summary>
		public static bool HasItemMorePossibilities(KalkulationStati s)
		{
			if (s == FL_selected || s == MAT_nonOptional)
				return false;
			if (s.Optional)
				return true;
			// non-optional operations and sub-assemblies: a choice exists only where two ways are offered
			return s == AG_nonOptional_el_fl || s == AG_nonOptional_el_fl_elSelected || s == AG_nonOptional_el_fl_flSelected
				|| s == BG_nonOptional_el_ek || s == BG_nonOptional_el_ek_elSelected || s == BG_nonOptional_el_ek_ekSelected;
		}

		/// <summary>An operation made in-house: its materials and sub-assemblies are calculated.</summary>
		public static bool MustShowMaterialUndBaugruppen(KalkulationStati s)
		{
			return s.IstAG && s.Bezeichnung.EndsWith("_elSelected");
		}

		/// <summary>An operation bought in: its outsourced article is calculated.</summary>
		public static bool MustShowFremdleistung(KalkulationStati s)
		{
			return s.IstAG && s.Bezeichnung.EndsWith("_flSelected");
		}

		/// <summary>A sub-assembly made in-house: the positions of its technology are calculated.</summary>
		public static bool MustShowBaugruppenPositionen(KalkulationStati s)
		{
			return s.IstBG && s.Bezeichnung.EndsWith("_elSelected");
		}

		public static bool IsTechPosSelected(KalkulationStati s)
		{
			return s.IstAG && !s.NichtGewählt;
		}

		/// <summary>true: the operation is made in-house; false: it is outsourced.</summary>
		public static bool IsTechPosEigenOrFremd(KalkulationStati s)
		{
			return MustShowMaterialUndBaugruppen(s);
		}

		public static bool IsMatPosSelected(KalkulationStati s)
		{
			return s == MAT_nonOptional || s == MAT_optional_selected;
		}

		public static bool IsBgPosSelected(KalkulationStati s)
		{
			return s.IstBG && !s.NichtGewählt;
		}

		/// <summary>true: the sub-assembly is made in-house; false: it comes from stock/purchase.</summary>
		public static bool IsBgPosEigenOrLager(KalkulationStati s)
		{
			return MustShowBaugruppenPositionen(s);
		}

		/// <summary>An operation is either not chosen or has its way of making chosen.</summary>
		public static bool HasTechPosKonsistentStatus(KalkulationStati s)
		{
			return s.IstAG && (s.NichtGewählt || s.ArtGewählt);
		}

		public static bool HasMatPosKonsitentStatus(KalkulationStati s)
		{
			return s == MAT_nonOptional || s == MAT_optional_nonSelected || s == MAT_optional_selected;
		}

		/// <summary>A sub-assembly is either not chosen or has in-house or stock/purchase chosen.</summary>
		public static bool HasBaugruppeKonsitentStatus(KalkulationStati s)
		{
			return s.IstBG && (s.NichtGewählt || s.ArtGewählt);
		}

		public static bool HasFremdleistungKonsitentStatus(KalkulationStati s)
		{
			return s == FL_selected;
		}
	}
}
