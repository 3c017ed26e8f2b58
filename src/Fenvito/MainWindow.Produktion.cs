/*
 * Menu click handlers of the main MDI window that open child forms for purchasing, accounting,
 * reminders, personnel, sales, production planning, quality inspection and master data. Nearly
 * every handler follows one pattern: it asks MdiHelper.BeginAddChild with the form's type, and
 * only when that returns true does it construct the form, usually with the shared user field, and
 * pass it to MdiHelper.EndAddChild. On an exception the handler passes null to EndAddChild,
 * swallows LicenseException and rethrows anything else. Some handlers first run a role or
 * personnel check and answer a SecurityException with a message box. A few maximize the main
 * window before adding the child, and the About handler reads license data into a modal dialog
 * instead.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using WindowsControlLibrary;
using Benutzerverwaltung;
using System.ComponentModel;
using CallaTia;
using LicenseException = CallaTia.LicenseException;
using BuchungModul;

using WindowsControlLibrary.Interface;
using KundenModul.VerkaufsgebieteModul;
using LieferbedingungsModul;
using LieferantenkatalogModul;
using MahnwesenModul;
using ProvisionsgruppenModul;
using FiBuModul;
using EinkaufsModul;
using PersonalModul;
using PPS;
using PPS.Ressourcen.Pool;
using PPS.Ressourcen;
using PPS.Planung.Technologien;
using PPS.Planung.Kapazitätsplanung;
using PPS.Fertigungsaufträge;
using PPS.Planung.Arbeitsgänge;
using PPS.Stammdaten;
using QMModul.OBRAVO;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Fertigungsaufträge.BDE;
using ArtikelModul;
using ArtikelModul.Suche;
using KundenModul;

namespace Fenvito
{
	/// <summary>
	/// MainWindow ist das Hauptfenster in der Anwendung. Es wird vom 
	/// Startup-Code erzeugt und initialisiert. Danach wird es von der 
	/// Anwendung verwaltet.
	/// </summary>
	public partial class MainWindow : System.Windows.Forms.Form, ISerienSuche, IDetailLagerkonsistenz, IInventurStarter
	{
		/// <summary>
		/// Opens the delivery terms form; the false and null arguments are passed to its
		/// constructor as they stand.
		/// </summary>
		private void miLieferbedingungen_Click(object sender, System.EventArgs e)
		{
			try
			{
				// When BeginAddChild returns false, no form is constructed and EndAddChild is not
				// called; the handler simply ends.
				if (MdiHelper.BeginAddChild(typeof(LieferbedingungsFormular)))
				{
					LieferbedingungsFormular child = new LieferbedingungsFormular(user, false, null);
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				// Runs for any exception from BeginAddChild, the constructor or EndAddChild, so
				// EndAddChild always receives null after a failure, even when the child was never
				// built.
				MdiHelper.EndAddChild(null);

				// A LicenseException ends the click quietly after the null hand-off; every other
				// exception type propagates to the caller of the event handler.
				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miEingangsBelege_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(EinkaufsBelegeFormular)))
				{
					EinkaufsBelegeFormular child = new EinkaufsBelegeFormular(user);
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		/// <summary>
		/// Equipment form, guarded twice: first by the personnel role check, then by a role
		/// permission that must allow inserts.
		/// </summary>
		private void miAusstattung_Click(object sender, System.EventArgs e)
		{
			// When CheckRolePersonal returns false the handler leaves before the try block, so
			// neither BeginAddChild nor EndAddChild is called.
			if (!CheckRolePersonal())
				return;

			try
			{
                // RolePermissionEx runs before BeginAddChild; if it throws a SecurityException,
                // the first catch shows the message and EndAddChild(null) is not called.
                User.Current.RolePermissionEx("34", RoleAccess.Insert);

				if (MdiHelper.BeginAddChild(typeof(AusstattungsModul.AusstattungsFormular)))
				{
					// Das Fenster erzeugen
					AusstattungsModul.AusstattungsFormular child = new AusstattungsModul.AusstattungsFormular(user);
					MdiHelper.EndAddChild(child);
				}
			}
			catch (System.Security.SecurityException secEx)
			{
				// Only the SecurityException message is shown; this catch does not call
				// EndAddChild and does not rethrow.
				Rechte.SecurityMsgBox(secEx.Message);
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}


		private void miBedarfsliste_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(BedarfsFormular)))
				{
					BedarfsFormular child = new BedarfsFormular(user);
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miBuchhaltungseinrichtung_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The extra true argument to BeginAddChild appears only in some handlers and is
				// passed as it stands.
				if (MdiHelper.BeginAddChild(typeof(FiBuEinrichtungDialog), true))
				{
					FiBuEinrichtungDialog child = new FiBuEinrichtungDialog(user);
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miFormulare_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(FormularModul.FormularVerwaltung)))
				{
					FormularModul.FormularVerwaltung child = new FormularModul.FormularVerwaltung(user);
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miFormulartor_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(FormularModul.Formulartor), true))
				{
					FormularModul.Formulartor child = new FormularModul.Formulartor();
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		/// <summary>
		/// Öffnet den OP-Buchen Dialog.
		/// </summary>
		private void miOPBuchung_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(StandardbuchungDialog1), true))
				{
					// Manual posting dialog; Herkunft.Manuell and a null third argument are given
					// to the constructor.
					StandardbuchungDialog1 child = new StandardbuchungDialog1(user, Herkunft.Manuell, null);
					MdiHelper.EndAddChild(child);
					// FocusSetzen is called only after the dialog has been handed to EndAddChild,
					// and not on the false or exception path.
					child.FocusSetzen();
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		/// <summary>
		/// Customer dunning form, built without the user argument that most other forms receive.
		/// </summary>
		private void miMahnKunden_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(KundenMahnwesenFormular), true))
				{
					KundenMahnwesenFormular child = new KundenMahnwesenFormular();
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				// Unlike most handlers, this one also swallows FormFailedException besides
				// LicenseException; both end the click after EndAddChild(null).
				if ((ex is LicenseException) == false && (ex is FormFailedException) == false)
					throw;
			}
		}

		private void miMahnLieferanten_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(LieferantenMahnwesenFormular), true))
				{
					LieferantenMahnwesenFormular child = new LieferantenMahnwesenFormular();
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				// Same tolerance as the customer dunning handler: LicenseException and
				// FormFailedException are both swallowed.
				if ((ex is LicenseException) == false && (ex is FormFailedException) == false)
					throw;
			}
		}

		/// <summary>
		/// Builds the About dialog from license data; each property read may fail without stopping
		/// the dialog.
		/// </summary>
		private void miAbout_Click(object sender, EventArgs e)
		{
			// Starts as an empty string so the dialog still gets a value when reading KeyServer
			// throws.
			string keyServerAdresse = "";

			try
			{
				// The empty catch after this read keeps the empty string on any exception, so the
				// owner read and the dialog still run.
				keyServerAdresse = main_liz.KeyServer;
			}
			catch {}

			string kunde = "";

			try
			{
				// Same fallback as the key server: an exception here leaves kunde as an empty
				// string.
				kunde = main_liz.Owner;
			}
			catch {}

			// Shown modally and disposed by the using block once ShowDialog returns; it is not
			// added through MdiHelper.
			using (AboutDialog dialog = new AboutDialog(kunde, Lizenzen.LizenzNr, keyServerAdresse))
				dialog.ShowDialog();
		}

		/// <summary>
		/// Personnel setup dialog, guarded like the equipment form but with a different permission
		/// code.
		/// </summary>
		private void miPersonalEinrichtung_Click(object sender, System.EventArgs e)
		{
			if (!CheckRolePersonal())
				return;

			try
			{
                // A denied permission is reported through the SecurityException catch before any
                // child window is begun.
                User.Current.RolePermissionEx("35", RoleAccess.Insert);

				if (MdiHelper.BeginAddChild(typeof(PersonalEinrichtungDialog)))
				{
					// Das Fenster erzeugen
					PersonalEinrichtungDialog child = new PersonalEinrichtungDialog(user);
					MdiHelper.EndAddChild(child);
				}
			}
			catch (System.Security.SecurityException secEx)
			{
				Rechte.SecurityMsgBox(secEx.Message);
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miVertreter_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(VertreterFormular)))
				{
					VertreterFormular child = new VertreterFormular(user, false, null);
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miSitzungen_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(SitzungDialog)))
				{
					SitzungDialog child = new SitzungDialog(user);
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miLieferantenkatalog_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(LieferantenkatalogFormular)))
				{
					LieferantenkatalogFormular child = new LieferantenkatalogFormular(user);
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}


		private void miVerkaufsgebiete_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(VerkaufsgebieteFormular)))
				{
					// Sales territory form; the false argument is passed to its constructor as it
					// stands.
					VerkaufsgebieteFormular child = new VerkaufsgebieteFormular(user, false);
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miUStVA_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(PeriodenAbschluss.UStVAFormular)))
				{
					// The main window is maximized before the child is constructed, and only when
					// BeginAddChild returned true.
					this.WindowState = FormWindowState.Maximized;
					PeriodenAbschluss.UStVAFormular child = new PeriodenAbschluss.UStVAFormular(user);
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}


		private void miEinkaufEinrichtung_Click(object sender, EventArgs e)
		{
			try
			{
				// Purchase setup; miVerkaufEinrichtung_Click passes the same type to BeginAddChild
				// and differs only in the EinkaufVerkauf value given to the constructor.
				if (MdiHelper.BeginAddChild(typeof(BelegeModul.WaWiEinrichtungFormular)))
				{
					BelegeModul.WaWiEinrichtungFormular child = new BelegeModul.WaWiEinrichtungFormular(user, BelegeModul.EinkaufVerkauf.Einkauf);
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miVerkaufEinrichtung_Click(object sender, EventArgs e)
		{
			try
			{
				// Sales setup uses the same form type as purchase setup, so BeginAddChild sees
				// identical arguments in both handlers.
				if (MdiHelper.BeginAddChild(typeof(BelegeModul.WaWiEinrichtungFormular)))
				{
					BelegeModul.WaWiEinrichtungFormular child = new BelegeModul.WaWiEinrichtungFormular(user, BelegeModul.EinkaufVerkauf.Verkauf);
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void mIMaschinen_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(MaschinenFormular)))
				{
					MaschinenFormular child = new MaschinenFormular();
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		/// <summary>
		/// No code runs for this menu item.
		/// </summary>
		private void miPPSStücklisten_Click(object sender, EventArgs e)
		{
		}

		private void miArbeitsgänge_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(ArbeitsgangFormular)))
				{
					ArbeitsgangFormular child = new ArbeitsgangFormular();
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}


		private void miTechnologien_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(TechnologieFormular)))
				{
					TechnologieFormular child = new TechnologieFormular();
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miWerkzeuge_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(WerkzeugeFormular)))
				{
					WerkzeugeFormular child = new WerkzeugeFormular();
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miWerksbereich_Click(object sender, EventArgs e)
		{   // Werksbereich
			try
			{
				if (MdiHelper.BeginAddChild(typeof(WerkbereichFormular)))
				{
					WerkbereichFormular child = new WerkbereichFormular();
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}


		private void miProdArtikel_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(ArtikelModul.ArtikelFormular)))
				{
					// Production article view: the same ArtikelFormular type as
					// miArtikelstamm_Click, but constructed with SuchePPSinWaWi.SuchePPS, false
					// and an empty string instead of the parameterless constructor.
					ArtikelModul.ArtikelFormular child = new ArtikelModul.ArtikelFormular(SuchePPSinWaWi.SuchePPS, false, "");
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miPPSPersonal_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(ArbeitskraftFormular)))
				{
					ArbeitskraftFormular child = new ArbeitskraftFormular();
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miGrobplanung_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(GrobplanungFormular), true))
				{
					GrobplanungFormular child = new GrobplanungFormular();
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miSchnellerfassung_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(PPS.Fertigungsaufträge.BDE.Schnellerfassung), true))
				{
					PPS.Fertigungsaufträge.BDE.Schnellerfassung child = new PPS.Fertigungsaufträge.BDE.Schnellerfassung();
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		/// <summary>
		/// BDE correction: the dialog is constructed before BeginAddChild, so its constructor can
		/// decide whether it is shown at all.
		/// </summary>
		private void miBDEKorrektur_Click(object sender, EventArgs e)
		{
			try
			{
				// The inner try catches only SecurityException from the permission check or the
				// dialog; any other exception reaches the outer catch.
				try
				{
                    // The permission code is checked with RoleAccess.Office before the dialog is
                    // created; a SecurityException here means no dialog object exists yet.
                    User.Current.RolePermissionEx("56", RoleAccess.Office);
					
					PPS.Fertigungsaufträge.BDE.BDEKorrekturDialog dgRecht = new PPS.Fertigungsaufträge.BDE.BDEKorrekturDialog();
					// A DialogResult of Abort set during construction stops the process, and the
					// dialog is disposed; it is also disposed when BeginAddChild returns false, so
					// every path that does not show it releases it.
					if (dgRecht.DialogResult != DialogResult.Abort)
					{
						if (MdiHelper.BeginAddChild(typeof(PPS.Fertigungsaufträge.BDE.BDEKorrekturDialog), true))
						{
							// Unlike the other handlers, the form is shown before it is passed to
							// EndAddChild, and its window state is then set to Normal.
							dgRecht.Show();
							MdiHelper.EndAddChild(dgRecht);
							dgRecht.WindowState = FormWindowState.Normal;
						}
						else
							dgRecht.Dispose();
					}
					else
						dgRecht.Dispose();
				}
				catch (System.Security.SecurityException secEx)
				{
					// The security message is shown and the outer catch is not reached, so
					// EndAddChild(null) is skipped for this exception.
					Rechte.SecurityMsgBox(secEx.Message);
				}
			}
			catch (Exception ex)
			{
				// Reached for non-security exceptions, including ones from BeginAddChild or Show;
				// the usual null hand-off and license-only swallowing apply.
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miEinlagerungsverwaltung_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(PPS.Fertigungsaufträge.Lagerverwaltung.EinlagerungsverwaltungFormular), true))
				{
					PPS.Fertigungsaufträge.Lagerverwaltung.EinlagerungsverwaltungFormular child = new PPS.Fertigungsaufträge.Lagerverwaltung.EinlagerungsverwaltungFormular();
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miMaterialentnahme_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular), true))
				{
					PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular child = new PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular();
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miFEAuftrag_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(PPS.Fertigungsaufträge.FertigungsauftragFormular)))
				{
					PPS.Fertigungsaufträge.FertigungsauftragFormular child = new PPS.Fertigungsaufträge.FertigungsauftragFormular();
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miPrüfpläne_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(PrüfplanFormular)))
				{
					// Inspection plan form opened in PlanFensterModus.Normal; the inspection order
					// handler below uses the same mode.
					PrüfplanFormular child = new PrüfplanFormular(PlanFensterModus.Normal);
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miPrüfaufträge_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(PrüfauftragFormular)))
				{
					PrüfauftragFormular child = new PrüfauftragFormular(PlanFensterModus.Normal);
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miSollIstVergleich_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(SollIstVergleichFormular)))
				{
					SollIstVergleichFormular child = new SollIstVergleichFormular();
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miLohnPool_Click(object sender, EventArgs e)
		{
			try
			{
				// Both pool handlers pass the ResPoolFormular type; they differ in the text given
				// as the third BeginAddChild argument and in the PoolTyp given to the constructor.
				if (MdiHelper.BeginAddChild(typeof(ResPoolFormular), true, ResPoolFormular.TextArbeitskraftpools))
				{
					// Maximizing happens only after BeginAddChild returned true, as in the machine
					// pool and PPS setup handlers.
					this.WindowState = FormWindowState.Maximized;
					ResPoolFormular child = new ResPoolFormular(PoolTyp.LohnPool);
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miMaschPool_Click(object sender, EventArgs e)
		{
			try
			{
				// Machine pool: same type as the labor pool, with TextMaschinenpools and
				// PoolTyp.MaschinenPool.
				if (MdiHelper.BeginAddChild(typeof(ResPoolFormular), true, ResPoolFormular.TextMaschinenpools))
				{
					this.WindowState = FormWindowState.Maximized;
					ResPoolFormular child = new ResPoolFormular(PoolTyp.MaschinenPool);
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		private void miPPSEinrichtung_Click(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(PPSEinrichtungForm), true))
				{
					// PPS setup also maximizes the main window before the child is constructed.
					this.WindowState = FormWindowState.Maximized;
					PPSEinrichtungForm child = new PPSEinrichtungForm();
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		/// <summary>
		/// Responsibility areas overview; the only handler here that swallows every exception
		/// instead of rethrowing.
		/// </summary>
		private void cydeZantwortungsBereicheClick(object sender, EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(VerantwortungsBereichÜbersichtFormular), true))
				{
					VerantwortungsBereichÜbersichtFormular child = new VerantwortungsBereichÜbersichtFormular();
					MdiHelper.EndAddChild(child);
				}
			}
			catch
			{
				MdiHelper.EndAddChild(null);
				FenvitoEvents.Notification(Globalization.Sprachtools.Translate("Fehler beim Laden der Verantwortungsbereiche!"));
			}
		}

		private void miArtikelstamm_Click(object sender, EventArgs e)
		{
			try
			{
				// Master article view uses the parameterless ArtikelFormular constructor, unlike
				// the production article handler, which passes search arguments.
				if (MdiHelper.BeginAddChild(typeof(ArtikelModul.ArtikelFormular)))
				{
					ArtikelModul.ArtikelFormular child = new ArtikelModul.ArtikelFormular();
					MdiHelper.EndAddChild(child);
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}

		/// <summary>
		/// Customer master form, built without arguments and following the same Begin, construct
		/// and End pattern with license-only swallowing.
		/// </summary>
		private void miKundenstamm_Click(object sender, EventArgs e)
		{
			try
			{

				if (MdiHelper.BeginAddChild(typeof(KundenFormular)))
				{
					KundenFormular child = new KundenFormular();
					MdiHelper.EndAddChild(child);
				}

			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);

				if ((ex is LicenseException) == false)
					throw;
			}
		}
	}
}
