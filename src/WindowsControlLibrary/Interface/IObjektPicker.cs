namespace WindowsControlLibrary.Interface
{
	/// <summary>A picker of any record (Fenvito.Berichtsgenerator.ObjektPicker, loaded by reflection).</summary>
	public interface IObjektPicker
	{
		Fenvito.Berichtsgenerator.FeldTyp ObjektTyp { get; set; }
		int ObjektID { get; set; }
	}
}
