// Scaffold: classes of 006_FenvitoCustomizing that joined code names, declared until 006_FenvitoCustomizing joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito.Customizing
{
	public class Base
	{
		public static bool CustomizingMode
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}
	}

	public class DynMenuForm : FenvitoBaseForm
	{
		public DynMenuForm(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}

	public class DynSynapseForm : FenvitoBaseForm
	{
		public DynSynapseForm(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}

	public class SynapseForm : FenvitoBaseForm
	{
		public SynapseForm(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}
