/*
 * Defines the licence codes, status values and timing constants shared by the licence classes,
 * plus a helper class of byte and hash routines. LizenzTyp values are stored in the database as
 * LizenzCode and, masked to their low seven bits, give a default program number. CryptoClass turns
 * a password into a seeded XOR byte block and back, and turns text into fixed-length digests in
 * several string formats, including quoted literals for MySQL and PostgreSQL password columns.
 * LicenseException shows the missing-licence message as soon as it is constructed.
 */
using System;

namespace CallaTia
{
    /// <summary>
    /// Each value is written as an int into LizenzCode columns, and Lizenz masks it with 0x7F for
    /// its first program number; for example WaWi 0x010001 gives program 1 and
    /// WaWi_Logistik_Fahrtenbuch 0xF70159 gives 0x59, which is 89.
    /// </summary>
    public enum LizenzTyp : int
    {
        WaWi = 0x010001,
        WaWi_Personal = 0x010105,
        WaWi_Marketing = 0x050009,
        WaWi_EDIFACT = 0x01030d,
        WaWi_Intrastat = 0x010751,
        RW = 0x020015,
        RW_AlgBh = 0x020119,
        Puls = 0x0E0021,
        PPS = 0x030029,
        PPS_KpzPlanung = 0x03012d,
        Terminal = 0x04003d,
        Sprachen = 0x090069,
        GAEB_Belegmanagement = 0xF50068,
        CAD_CAM = 0xF6006a,
        WaWi_Logistik = 0xF70049,
        /// <summary>The vehicle log book, an add-on of logistics.</summary>
        WaWi_Logistik_Fahrtenbuch = 0xF70159,
        WaWi_Management = 0xF80011,
        WaWi_QMS = 0xF90041,
        WaWi_VDA = 0xFA006b,
        Beistellungen = 0xFB006c,
        Reststückverwaltung = 0xFC006d,
        Tobit = 0xFD006e,
        Customizing = 0xFE006f,
        Lizenzverwaltung = 0xFF0070,
        Server = 0x0A0061,
        DispoEx = 0x0B005A,
        Gold = 0x0C001D,
        /// <summary>The standard edition (trip templates of the log book need it).</summary>
        Standard = 0x110031,
        /// <summary>Chargeable windows of the company calendar (shift models).</summary>
        IstKostenpflichtig = 0xF20013,
        Test = 0x0D0025,
        Business = 0x0E0042,
        Professional = 0x10004A,
        Duplikate = 0xF10012,
        /// <summary>The premium edition (month close).</summary>
        Premiumversion = 0xF3004F,
        /// <summary>The Fenvito Plus edition (year-end close).</summary>
        FenvitoPlus = 0xF4005F,
        Formular = 0xE10035,
        Kernel2_Fax = 0xE20039,
        Base = 0xE40055,
        Avenue = 0xF00014,
        Stammdaten = 0xF00046,
        BerichtsgeneratorLieferant = 0xF00047,
        BerichtsgeneratorBuchhaltung = 0xF00048,
        BuchungsAPIBuchhaltung = 0xF0004E,
        BelegDesignerWaWi = 0xF00050,
        Constant = 0xF0005E,
        /// <summary>The flexible edition (asked by 020's employee window).</summary>
        Flex = 0xF00060,
        /// <summary>Planning calculation with time norms (asked by 022's machine hour rate).</summary>
        ModulPlanungsrechnungZeitnormen = 0xF40067,
        /// <summary>Full access to the production orders (asked before releasing an unscheduled order).</summary>
        FullAccess = 0xF00065,
        Null = 0
    }
    /// <summary>
    /// MandantOffline is put into Lizenzen.HASP_LicenseStatus when the user's tenant is offline,
    /// and UnknownError is what Lizenz.CheckHASP returns when it holds no dongle handle.
    /// </summary>
    public enum LizenzStatus : int
    {
        OK,
        InitError,
        TimespanError,
        HP_Error,
        ZM_Error,
        ReadError,
        VersionError,
        LicenseError,
        DemoEndError,
        MandantOffline,
        UnknownError,
        EndDateExceded,
        KeyNotFound
    }
    /// <summary>
    /// Timeout (600) is used as a count of seconds in the licence SQL, both as the SUBDATE interval
    /// and against a UNIX_TIMESTAMP difference; Login and Clean are passed to Dongle.__SetIdleTime.
    /// </summary>
    public enum IdleTime : int
    {
        Login = 8,
        Logout = 1,
        Ping = 5,
        Timeout = 10 * 60,
        Clean = 0
    }
    /// <summary>
    /// Constructing the exception has a visible side effect, because the constructor shows the
    /// no-licence message for the given type before anything is thrown.
    /// </summary>
    public class LicenseException : System.ApplicationException
    {
        public LicenseException(CallaTia.LizenzTyp lzt) : base()
        {
            CallaTia.Lizenzen.KeineLizenz_MsgBox(lzt);
        }
    }
    /// <summary>
    /// The cap of 64 bytes sets the size of the random XOR block that CryptPass and DecryptPass
    /// use.
    /// </summary>
    internal sealed class CryptoClass
    {
        private const int maxPassLength = 64;
        /// <summary>
        /// Converts the UTF-16 bytes to the system ANSI code page and back, so characters that the
        /// code page lacks come out replaced; null and empty are returned unchanged.
        /// </summary>
        internal static string Unicode2Ansi_String(string Value)
        {
            if (Value != null && Value != "")
            {
                System.Text.Encoding enAnsi = System.Text.Encoding.Default;
                System.Text.Encoding enUni16 = System.Text.Encoding.Unicode;
                byte[] unicodeBytes = enUni16.GetBytes(Value);
                return enAnsi.GetString(System.Text.Encoding.Convert(
                    enUni16, enAnsi, unicodeBytes));
            }
            else return Value;
        }
        /// <summary>
        /// Returns the ANSI code-page bytes of the text, or an empty array for null or empty, so
        /// the hashing methods never see null.
        /// </summary>
        internal static byte[] Unicode2Ansi_Array(string Value)
        {
            if (Value != null && Value != "")
            {
                System.Text.Encoding enUni16 = System.Text.Encoding.Unicode;
                byte[] unicodeBytes = enUni16.GetBytes(Value);
                return System.Text.Encoding.Convert(enUni16, System.Text.Encoding.Default, unicodeBytes);
            }
            else return new byte[0];
        }
        /// <summary>
        /// The output is one seed byte followed by 64 bytes from a Random seeded with that byte.
        /// The first of those bytes is XOR-ed with the password length and the rest with the
        /// password bytes, so DecryptPass can rebuild the same stream from the seed alone. Null or
        /// empty input gives null.
        /// </summary>
        internal static byte[] CryptPass(string Value)
        {
            if (Value != null && Value != "")
            {
                byte[] plainByte = System.Text.Encoding.Default.GetBytes(Value);
                // A password longer than 64 ANSI bytes is cut to its first 64 characters before
                // encoding.
                if (plainByte.Length > CryptoClass.maxPassLength)
                {
                    plainByte = System.Text.Encoding.Default.GetBytes(
                        Value.Substring(0, CryptoClass.maxPassLength));
                }
                System.IO.MemoryStream cryptedValue = new System.IO.MemoryStream();
                System.Random rnd = new System.Random();
                // Next(0, 255) excludes 255, so the seed is 0 to 254.
                byte val = (byte)rnd.Next(0, 255);     // random number
                cryptedValue.WriteByte(val);
                // Reseeding with the stored byte makes the XOR stream reproducible for anyone who
                // reads that first byte.
                rnd = new System.Random((int)val);
                byte[] code = new byte[CryptoClass.maxPassLength + 1];
                rnd.NextBytes(code);
                code[0] ^= (byte)plainByte.Length;
                for (int i = 0; i < plainByte.Length; i++)
                {
                    code[i + 1] ^= plainByte[i];
                }
                // Only the first 64 of the 65 generated bytes are written, so the result is 65
                // bytes long including the seed.
                cryptedValue.Write(code, 0, CryptoClass.maxPassLength);
                cryptedValue.Close();
                return cryptedValue.ToArray();
            }
            else return null;
        }
        /// <summary>
        /// Reverses CryptPass by reading the seed, regenerating the same 65-byte stream, taking the
        /// length from the first XOR and then un-XOR-ing that many bytes. Null, empty or a zero
        /// length all give "".
        /// </summary>
        internal static string DecryptPass(byte[] Value)
        {
            if (Value == null || Value.Length == 0) return "";
            System.IO.MemoryStream cryptedValue = new System.IO.MemoryStream(Value);
            System.Random rnd = new System.Random();
            byte val = (byte)cryptedValue.ReadByte();     // random number
            rnd = new System.Random((int)val);
            byte[] code = new byte[CryptoClass.maxPassLength + 1];
            rnd.NextBytes(code);
            byte val1 = (byte)(code[0] ^ (byte)cryptedValue.ReadByte());
            byte[] plainByte = new byte[val1]; ;
            if (val1 > 0)
            {
                for (int i = 0; i < val1; i++)
                {
                    plainByte[i] = (byte)(code[i + 1] ^ (byte)cryptedValue.ReadByte());
                }
                cryptedValue.Close();
                return System.Text.Encoding.Default.GetString(plainByte);
            }
            else
            {
                cryptedValue.Close();
                return "";
            }
        }
        /// <summary>
        /// Builds a 16-character string from the MD5 of the ANSI bytes. Each byte becomes its low
        /// nibble plus its high nibble plus an offset that starts at hash[0] % 6 and cycles 0 to 5.
        /// Sums 0 to 9 become '0' to '9' and 10 to 35 become 'A' to 'Z'. For example, byte 0xAB
        /// with offset 2 gives 11+10+2 = 23, and 23+0x37 = 'N'.
        /// </summary>
        internal static string Crypt(string plaintext)
        {
            if (plaintext == null) return "";
            System.Text.StringBuilder cryptedValue = new System.Text.StringBuilder(16);
            System.Security.Cryptography.MD5CryptoServiceProvider md5 =
                new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] cryptedBytes = md5.ComputeHash(CryptoClass.Unicode2Ansi_Array(plaintext));
            byte val = (byte)(cryptedBytes[0] % 6);
            byte val2;
            foreach (byte val1 in cryptedBytes)
            {
                val2 = (byte)(((val1 & (byte)0xF) + (val1 >> 4)) + val);
                cryptedValue.Append((char)((val2 < 10) ? val2 + 0x30 : val2 + 0x37));
                if (val >= 5) val = 0; else val++;
            }
            return cryptedValue.ToString();
        }
        /// <summary>
        /// Builds a 32-character string from the SHA-256 of the ANSI bytes. Each byte maps to low
        /// nibble + ((b&gt;&gt;2) % 6) + 3*high nibble, a value from 0 to 65. Values under 10
        /// become digits, 10 to 38 map to 0x3F to 0x5B, and 39 or more map to 0x61 to 0x7B. For
        /// example, 0xFF gives 15+3+45 = 63, which is 'y'.
        /// </summary>
        internal static string Crypt2(string plaintext)
        {
            if (plaintext == null) return "";
            System.Text.StringBuilder cryptedValue = new System.Text.StringBuilder(32);
            System.Security.Cryptography.SHA256Managed sha256 =
                new System.Security.Cryptography.SHA256Managed();
            byte[] cryptedBytes = sha256.ComputeHash(CryptoClass.Unicode2Ansi_Array(plaintext));
            byte key;
            foreach (byte val1 in cryptedBytes)
            {
                key = (byte)(((val1 & (byte)0xF) + ((val1 >> 2) % 6)) + ((val1 >> 4) * 3));
                cryptedValue.Append((char)(key + ((key < 10) ? 0x30 : ((key < 39) ? 0x35 : 0x3A))));
            }
            return cryptedValue.ToString();
        }
        /// <summary>
        /// Produces SHA1(SHA1(text)) as 40 uppercase hex digits behind '*', the format of MySQL's
        /// PASSWORD(), wrapped in single quotes for direct use in SQL; that makes 43 characters.
        /// </summary>
        internal static string MySQL_make_scramble_password(string plaintext)
        {
            if (plaintext == null) return "";
            System.Security.Cryptography.SHA1Managed sha1 =
                new System.Security.Cryptography.SHA1Managed();
            byte[] cryptedBytes = sha1.ComputeHash(sha1.ComputeHash(
                System.Text.Encoding.Default.GetBytes(plaintext)));
            sha1.Clear();
            System.Text.StringBuilder cryptedValue = new System.Text.StringBuilder(43);
            cryptedValue.Append("'*");
            foreach (byte val1 in cryptedBytes)
            {
                cryptedValue.Append(val1.ToString("X2"));
            }
            cryptedValue.Append("'");
            return cryptedValue.ToString();
        }
        /// <summary>
        /// Produces "md5" followed by the 32 lowercase hex digits of MD5(text), wrapped in single
        /// quotes, which makes 37 characters; only the plaintext is hashed, with nothing appended
        /// to it.
        /// </summary>
        internal static string Postgres_make_scramble_password(string plaintext)
        {
            if (plaintext == null) return "";
            System.Security.Cryptography.MD5CryptoServiceProvider md5 =
                new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] cryptedBytes = md5.ComputeHash(
                System.Text.Encoding.Default.GetBytes(plaintext));
            md5.Clear();
            System.Text.StringBuilder cryptedValue = new System.Text.StringBuilder(37);
            cryptedValue.Append("'md5");
            foreach (byte val1 in cryptedBytes)
            {
                cryptedValue.Append(val1.ToString("x2"));
            }
            cryptedValue.Append("'");
            return cryptedValue.ToString();
        }
    }
}
