// Scaffold: classes of 007_DatevModul that joined code names, declared until 007_DatevModul joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace DatevModul
{
	public class DatevFormular : FenvitoBaseForm
	{
		public DatevFormular(Form owner) : base(LizenzTyp.RW, "")
		{
			throw new NotImplementedException();
		}
	}
}
