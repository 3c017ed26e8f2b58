// The class of 010_EDIFACT/src/VDA/VDA4905import.cs that VDA4905 names, while that file stays
// out of the build (issue 13: the sales-order model it drives is not written yet).
using System;

namespace VDA
{
	internal class VDA4905import : IVDA4905import
	{
		internal VDA4905import(IVDAreader vdaReader) { throw new NotImplementedException(); }

		public string LieferabrufImport(System.Windows.Forms.Form parent) { throw new NotImplementedException(); }
	}
}
