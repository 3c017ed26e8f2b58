/*
 * Holds one contact address record in memory and maps it to and from the contact table through the
 * overrides the lockable base class calls. It also saves a linked postal address and an image
 * alongside the row. LoadFields fills the private fields from a reader, and GetSaveFields turns
 * them back into column parameters. ValidateBeforeSave rejects a record whose name, first name and
 * company are all empty, and SaveAdditionalData writes the address and the image. The address and
 * contact-data objects are created lazily on first access; the image object is created in each
 * constructor.
 */
namespace Stammdaten.Kontaktadressen
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;
	using Fenvito.Dal.Schema;
	using Fenvito.Globalization;
	using Fenvito.Base;
	using Fenvito.Personen;

	public class Kontaktadressen:
		FenvitoLockableDatenklasse,
		IPerson
	{
		/// <summary>
		/// A new record is owned by the current user; LoadFields overwrites this with the stored
		/// owner ID.
		/// </summary>
		private int userid=User.Current.UserID;
		/// <summary>
		/// Set only by LoadFields; the Anschrift getter uses it to decide whether to load an
		/// existing address or create one.
		/// </summary>
		private int anschriftID;
		private int anredeid;
		private int titelid;
		private bool privat=true;
		private string name="";
		private string vorname="";
		private string firma="";

		private string telefonvorw="";
		private string telefon="";
		private string faxvorw="";
		private string fax="";
		private string mobilvorw="";
		private string mobil="";
		private string email="";
		private string web="";
		private FenvitoDate geburtstag;
		private string notizen="";
		private Anschrift anschrift;
		private DB_Connection dbConn;

		private KontaktadressenImage image;

		/// <summary>
		/// The column descriptors of these schema objects supply both the parameter keys in
		/// GetSaveFields and the column names in LoadFields, so the two stay in step.
		/// </summary>
		KontaktadressenTable ka=Tables.Kontaktadressen;
		KontaktadressenbildTable kaB=Tables.Kontaktadressenbild;

		private Kontaktdaten kontaktdaten;
		public Kontaktdaten Kontaktdaten
		{
			get
			{
				// Created once on first access and reused afterwards, bound to this record.
				if(kontaktdaten==null)
				{
					kontaktdaten=new KontaktadressenKontaktdaten(this);
				}
				return kontaktdaten;
			}
		}


		public string VollName
		{
			get
			{
				// Empty parts are skipped and the trailing space is trimmed: Vorname "A", Name "B"
				// gives "A B"; Vorname "A", Name "" gives "A"; both empty gives "".
				string s="";
				if(this.Vorname!="")
					s+=this.Vorname+" ";
				if(this.Name!="")
					s+=this.Name+" ";
				return s.Trim();
			}
		}

		public int UserID
		{
			get
			{
				return userid;
			}
		}

		public bool Privat
		{
			get
			{
				return privat;
			}
			set
			{
				privat=value;
			}
		}
		public int AnredeID
		{
			get
			{
				return anredeid;
			}
			set
			{
				this.anredeid=value;
			}
		}
		public int TitelID
		{
			get
			{
				return titelid;
			}
			set
			{
				titelid=value;
			}
		}
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name=value;
			}
		}
		public string Vorname
		{
			get
			{
				return vorname;
			}
			set
			{
				vorname=value;
			}
		}
		public string Firma
		{
			get
			{
				return firma;
			}
			set
			{
				firma=value;
			}
		}

		public Anschrift Anschrift
		{
			get
			{
				// Lazily created: an address with a valid stored ID is loaded, otherwise one is
				// built from the current user, so the getter never returns null.
				if(anschrift==null)
				{
					if(DatensatzToolkit.IsValidID(anschriftID))
						anschrift=new Anschrift(this.anschriftID);
					else
						anschrift=new Anschrift(User.Current);
				}
				return anschrift;
			}
		}

		public string TelefonVorw
		{
			get
			{
				return this.telefonvorw;
			}
			set
			{
				this.telefonvorw=value;
			}
		}

		public string Telefon
		{
			get
			{
				return this.telefon;
			}
			set
			{
				this.telefon=value;
			}
		}
		public string FaxVorw
		{
			get
			{
				return this.faxvorw;
			}
			set
			{
				this.faxvorw=value;
			}
		}
		public string Fax
		{
			get
			{
				return this.fax;
			}
			set
			{
				this.fax=value;
			}
		}
		public string MobilVorw
		{
			get
			{
				return this.mobilvorw;
			}
			set
			{
				this.mobilvorw=value;
			}
		}
		public string Mobil
		{
			get
			{
				return this.mobil;
			}
			set
			{
				this.mobil=value;
			}
		}
		public string Email
		{
			get
			{
				return this.email;
			}
			set
			{
				this.email=value;
			}
		}
		public string Web
		{
			get
			{
				return this.web;
			}
			set
			{
				this.web=value;
			}
		}
		public FenvitoDate Geburtstag
		{
			get
			{
				return this.geburtstag;
			}
			set
			{
				this.geburtstag=value;
			}
		}
		public string Notizen
		{
			get
			{
				return notizen;
			}
			set
			{
				notizen=value;
			}
		}

		/// <summary>
		/// Reads and writes go straight through to the image object, which both constructors
		/// create.
		/// </summary>
		public byte[] Image
		{
			get
			{
				return this.image.ImageData;
			}
			set
			{
				this.image.ImageData=value;
			}
		}

		public Kontaktadressen(User user)
		{
			this.dbConn=User.Current.Datenbankverbindung;
			// The image gets the ID known at construction; SaveAdditionalData calls SetID again so
			// the image is saved under the record's ID as it stands at save time.
			this.image=new KontaktadressenImage(this.ID);
		}
		public Kontaktadressen(User user,int id):base(id)
		{
			this.dbConn=User.Current.Datenbankverbindung;
			this.image=new KontaktadressenImage(this.ID);
		}

		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle=Tables.Kontaktadressen;
			parms.EntityBezeichnung="Adressen";
			parms.EntityGeschlecht=Geschlecht.Sächlich;
		}
		protected override void SaveAdditionalData()
		{
			// The address is written first; then the image is pointed at the current record ID and
			// saved.
			this.anschrift.Save();

			this.image.SetID(this.ID);
			this.image.Save();
		}
		protected override Parameter[] GetSaveFields()
		{
			// AnredeID and TitelID pass through NullSafeID, mirroring GetNullsafeInt in
			// LoadFields. The Anschrift property, not the field, is read, so the address object
			// exists before its ID is written.
			Parameter[] parms=new Parameter[]
				{
					new Parameter(this.ka.UserID,this.userid),
					new Parameter(this.ka.AnschriftID,this.Anschrift.ID),
					new Parameter(this.ka.AnredeID,DbTools.NullSafeID(this.anredeid)),
					new Parameter(this.ka.TitelID,DbTools.NullSafeID(this.titelid)),
					new Parameter(this.ka.bPrivat,this.privat),
					new Parameter(this.ka.aName,this.name),
					new Parameter(this.ka.aVorname,this.vorname),
					new Parameter(this.ka.aFirma,this.firma),
					new Parameter(this.ka.aTelefonVorw,this.telefonvorw),
					new Parameter(this.ka.aTelefon,this.Telefon),
					new Parameter(this.ka.aFaxVorw,this.faxvorw),
					new Parameter(this.ka.aFax,this.fax),
					new Parameter(this.ka.aMobilVorw,this.mobilvorw),
					new Parameter(this.ka.aMobil,this.mobil),
					new Parameter(this.ka.aEmail,this.email),
					new Parameter(this.ka.aWeb,this.web),
					new Parameter(this.ka.aNotizen,this.notizen),
					new Parameter(this.ka.dateGeburtstag,this.geburtstag)
				};

			return parms;
		}

		protected override void ValidateBeforeSave()
		{
			// Only the exact empty string counts as missing, so a name of only spaces passes this
			// check.
			if(this.name==""&&this.vorname==""&&this.firma=="")
				throw new FenvitoIllegalOperationException(Sprachtools.Translate("Sie sollten wenigstens einen Namen Vornamen oder eine Firma eingeben"));
		}

		protected override void LoadFields(IDataReaderEx rd)
		{
			this.userid=rd.GetInt32(this.ka.UserID.ColumnName);
			this.privat=rd.GetBoolean(this.ka.bPrivat.ColumnName);
			// Salutation and title columns may hold NULL, so they are read null-safe, unlike the
			// required columns around them.
			this.anredeid=rd.GetNullsafeInt(this.ka.AnredeID.ColumnName);
			this.titelid=rd.GetNullsafeInt(this.ka.TitelID.ColumnName);
			this.name=rd.GetString(this.ka.aName.ColumnName);
			this.vorname=rd.GetString(this.ka.aVorname.ColumnName);
			this.firma=rd.GetString(this.ka.aFirma.ColumnName);
			this.anschriftID=rd.GetInt32(ka.AnschriftID.ColumnName);
			this.telefonvorw=rd.GetString(ka.aTelefonVorw.ColumnName);
			this.telefon=rd.GetString(this.ka.aTelefon.ColumnName);
			this.faxvorw=rd.GetString(ka.aFaxVorw.ColumnName);
			this.fax=rd.GetString(this.ka.aFax.ColumnName);
			this.mobilvorw=rd.GetString(ka.aMobilVorw.ColumnName);
			this.mobil=rd.GetString(this.ka.aMobil.ColumnName);
			this.email=rd.GetString(this.ka.aEmail.ColumnName);
			this.web=rd.GetString(this.ka.aWeb.ColumnName);
			this.notizen=rd.GetString(this.ka.aNotizen.ColumnName);
			this.geburtstag=rd.GetFenvitoDate(this.ka.dateGeburtstag.ColumnName);
		}


	}
}
