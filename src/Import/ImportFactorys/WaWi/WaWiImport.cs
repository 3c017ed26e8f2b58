namespace Import.ImportFactorys.WaWi
{
    public partial class WaWiImport
    {
        private static int ParseInt(string str)
        {
            // Seeding with "0" makes empty or digit-free input return 0; "a1-2" keeps only digits,
            // giving "012", which parses to 12.
            string result = "0";

            foreach (char zeichen in str)
            {
                if (zeichen >= '0' && zeichen <= '9')
                    result += zeichen;
            }
            // More digits than int can hold make int.Parse throw OverflowException.
            return int.Parse(result);
        }
    }
}
