/*
 * Loads the interface definitions linked to one EDIFACT message type and version from the database
 * and arranges them as a two-level tree for a tree list view. The constructor checks its
 * arguments, takes the current user's connection and builds the tree at once, so Elemente is
 * filled as soon as the object exists. Under a holder node, each first-level node stands for one
 * prefix of the internal name (the text before the first backslash), and each of its children is
 * one definition.
 */
using Schema = Fenvito.Dal.Schema;
using System;
using System.Data;
using System.Windows.Forms;

using Fenvito.Globalization;
using Fenvito.Dal;

using WindowsControlLibrary;
using Benutzerverwaltung;

namespace EDIFACT
{
	public class EdifactSchnittstelle
	{
		/// <summary>
		/// Used only while ElementeLaden runs; it is closed at the end of that method.
		/// </summary>
		private IDataReaderEx rd;
		private DB_Connection dbConn;
		private TreeListViewItem elemente;
		/// <summary>
		/// The holder node "root" is never shown itself; callers read its Items, which are the
		/// group nodes, each with its definitions as children.
		/// </summary>
		public TreeListViewItem Elemente
		{
			get
			{
				return this.elemente;
			}
		}
		private string nachrichtenTyp = "";
		private string nachrichtenVersion = "";

		public EdifactSchnittstelle(string nachrichtenTyp, string nachrichtenVersion)
		{
			// Empty strings pass this check and go into the filter unchanged.
			if(nachrichtenTyp == null || nachrichtenVersion == null)
			{
				throw new ApplicationException(Sprachtools.Translate("EdifactSchnittstelle: Nachrichtentyp/-version darf nicht null sein"));
			}
			this.nachrichtenTyp = nachrichtenTyp;
			this.nachrichtenVersion = nachrichtenVersion;
			// User.Current must be available when the object is built.
			this.dbConn = User.Current.Datenbankverbindung;
            this.ElementeLaden();
		}

		private void ElementeLaden()
		{
            string schnittstellendefinitionTable = Schema.Tables.Schnittstellendefinition.TableName;
            string schnittstellendefinitionIde = Schema.Tables.Schnittstellendefinition.SchnittstellendefinitionID.ColumnName;
            string edifactschnittstelleTable = Schema.Tables.Edifactschnittstelle.TableName;
            string edifactschnittstelleSchnittstelle = Schema.Tables.Edifactschnittstelle.SchnittstellenID.ColumnName;
            string nachrichtentyp = Schema.Tables.Edifactschnittstelle.aNachrichtentyp.ColumnName;
            string nachrichtenversion = Schema.Tables.Edifactschnittstelle.aNachrichtenversion.ColumnName;
            string edifactMessageIde = Schema.Tables.Edifactmessage.EdifactmessagesID.ColumnName;
            string messageTyp = Schema.Tables.Edifactmessage.aTyp.ColumnName;
            string messageVersion = Schema.Tables.Edifactmessage.aVersion.ColumnName;
            string edifactmessageTable = Schema.Tables.Edifactmessage.TableName;

			string columns;
			

			string sql;
		
			// These four columns of the definition table (alias ide) are the ones the loop reads
			// back by column name.
			columns = "ide."
                + Schema.Tables.Schnittstellendefinition.SchnittstellendefinitionID + ", ide."
                + Schema.Tables.Schnittstellendefinition.aBezeichner + ", ide."
                + Schema.Tables.Schnittstellendefinition.aInternebezeichnung + ", ide."
                + Schema.Tables.Schnittstellendefinition.aBeschreibung;
           
            
            // Three-way join: an edi row links to its definition through SchnittstellenID and to a
            // message through type and version. The caller's type and version enter as SQL
            // literals with each single quote doubled, so O'X becomes 'O''X'.
            sql = 
				"SELECT " + @columns + 
                " FROM " + schnittstellendefinitionTable + " AS ide, " + edifactschnittstelleTable + " AS edi, " + edifactmessageTable +
                " AS msg WHERE (edi." + edifactschnittstelleSchnittstelle + " = ide." + schnittstellendefinitionIde + ") AND (edi."
                + nachrichtentyp + " = msg." + messageTyp + ") AND (edi." + nachrichtenversion + " = msg." + messageVersion + ") AND (msg." + messageTyp + " = '" + this.nachrichtenTyp.Replace("'", "''") +
				"') AND (msg." + messageVersion + " = '" + this.nachrichtenVersion.Replace("'", "''") + "')";
			
			this.rd = this.dbConn.getResultReaderEx(sql);

			this.elemente = new TreeListViewItem("root");
			int vorhIndex = -1;
			try
			{
			while(this.rd.Read())
			{
				string aInternebezeichnung = this.rd.GetString(Schema.Tables.Schnittstellendefinition.aInternebezeichnung.ColumnName);
				// The prefix ends at the first backslash. "ORDERS\Import" gives position 6 and
				// prefix "ORDERS"; a name without a backslash uses its full length, so "ORDERS" is
				// its own prefix.
				int position = aInternebezeichnung.IndexOf("\\");
				if(position == -1) 
				{
					position = aInternebezeichnung.Length;
				}
				// A row joins the group node of its prefix wherever it stands in the result (the
				// query has no order); an empty prefix gets a group node of its own.
				vorhIndex = -1;
				// A linear search over all group nodes; if several matched, the last one would
				// win.
				for (int i = 0; i < this.elemente.Items.Count; i++)
					if (position > 0 && this.elemente.Items[i].SubItems[0].Text.Equals(aInternebezeichnung.Substring(0, position)))
						vorhIndex = i;
				// First row of a prefix: create its group node, then add this row's definition as
				// the group's first child.
				if(vorhIndex == -1) 
				{
					TreeListViewItem   elementBereich = new TreeListViewItem(new String[]{"",""});
					elementBereich.SubItems[0].Text = aInternebezeichnung.Substring( 0, position);
					this.elemente.Items.Add(elementBereich);
					vorhIndex = this.elemente.Items.Count - 1;

					// Column 0 shows the Bezeichner and column 1 the definition ID as text; Tag
					// carries the description for the caller to use.
					TreeListViewItem elementDokument = new TreeListViewItem(new String[]{"", ""});

					elementDokument.SubItems[0].Text = this.rd.GetString(Schema.Tables.Schnittstellendefinition.aBezeichner.ColumnName);
					elementDokument.SubItems[1].Text = this.rd.GetString(Schema.Tables.Schnittstellendefinition.SchnittstellendefinitionID.ColumnName );
					elementDokument.Tag = this.rd.GetString(Schema.Tables.Schnittstellendefinition.aBeschreibung.ColumnName); 
					this.elemente.Items[vorhIndex].Items.Add(elementDokument);
				}
				else 
				{
					TreeListViewItem elementDokument = new TreeListViewItem(new String[]{"", ""});
					elementDokument.SubItems[0].Text = this.rd.GetString(Schema.Tables.Schnittstellendefinition.aBezeichner.ColumnName);
					elementDokument.SubItems[1].Text = this.rd.GetString(Schema.Tables.Schnittstellendefinition.SchnittstellendefinitionID.ColumnName);
					elementDokument.Tag = this.rd.GetString(Schema.Tables.Schnittstellendefinition.aBeschreibung.ColumnName);
					this.elemente.Items[vorhIndex].Items.Add(elementDokument);
				}
			}
			}
			finally
			{
				// Runs even when reading a row throws, so the reader is not left open.
				this.rd.Close();
			}
		}
	}
}
