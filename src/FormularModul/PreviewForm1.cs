namespace FormularModul
{
	/// <summary>
	/// Print preview on the older .NET kernel (registry "!CrystalViewer (A,N,S)" = "$"): as
	/// PreviewForm2, with a Kernel.
	/// </summary>
	public class PreviewForm1 : PreviewForm2
	{
		public PreviewForm1()
		{
		}

		public PreviewForm1(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, System.Collections.ArrayList DocParams, string Parameter,
			System.Data.DataSet ds, Fenvito.Mailing.MailMessage EMHeader, bool komplettesDataset, bool bDirect, ReportDocumentErzeugtHandler reportDocumentErzeugt,
			params SubreportDataSource[] parms)
			: base(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, Parameter, ds, EMHeader, komplettesDataset, bDirect, reportDocumentErzeugt, parms)
		{
		}

		protected override IKernel CreateKernel(Benutzerverwaltung.User user)
		{
			return new Kernel(user);
		}
	}
}
