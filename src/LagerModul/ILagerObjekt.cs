namespace LagerModul
{
    /// <summary>
    /// A stock object (serial, batch, prices, dates) a stock booking carries.
    /// </summary>
    public interface ILagerObjekt
    {
        decimal Menge { get; set; }

        string Serial { get; }

        string Charge { get; }

        decimal EKP { get; }
    }
}
