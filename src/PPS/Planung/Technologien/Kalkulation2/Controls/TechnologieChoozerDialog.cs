/*
 * Shows a tree of a technology's operations, materials, assemblies and external services so the
 * user can choose what to include, then turns those choices into one of three results. With a
 * Kalkulation it writes costing base records, one per selected item, each recursively linked to
 * its parent record. With a Technologie it trims and flags a working technology (usually a copy),
 * saves it, and caches it statically so the next construction can skip the dialog.
 * ErmittleOptionenFürSimuliertenFA only collects each item's chosen status into two hashtables.
 * The Closing handler does the writing, and it is attached only by the public constructors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
	/// <summary>
	/// Summary description for TechnologieChoozerDialog.
	/// </summary>
	public class TechnologieChoozerDialog : FenvitoDialog
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.GroupBox gbChoozer;
		private PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationsChoozer ucKalkulationsChoozer;

		private PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation;
		private PPS.Planung.Technologien.Technologie tech;
		/// <summary>
		/// One-shot flag: the next Technologie constructor reads it and always clears it, so it
		/// affects a single construction only.
		/// </summary>
		public static bool										UseLastSettings = false;
		/// <summary>
		/// Working technology of the last dialog closed with OK. It is static, so it is shared by
		/// all instances and survives the dialog that created it.
		/// </summary>
		private static PPS.Planung.Technologien.Technologie	lastTech = null;
		/// <summary>
		/// Source technology that lastTech was built from. The constructor compares its ID and
		/// GeändertAm with the incoming technology to decide whether lastTech can be reused.
		/// </summary>
		private static PPS.Planung.Technologien.Technologie	lastOriginalTechnologie = null;
		/// <summary>
		/// Filled only by SimuliereFertigungsauftrag and keyed by TechnologiePosition ID, with the
		/// item's KalkulationStati as the value. It stays null until that runs.
		/// </summary>
		private System.Collections.Hashtable					ht_techPositionen;
		/// <summary>
		/// Same as ht_techPositionen but keyed by MatZuOrdnungID for material and assembly items.
		/// </summary>
		private System.Collections.Hashtable					ht_materialZuordnungen;
		
		/// <summary>
		/// Set to false only for a shown dialog editing the passed technology directly. The Closing
		/// handler then refuses every close that is not OK.
		/// </summary>
		private bool allowCancel = true;

		public Technologie Technologie
		{
			get
			{
				return tech;
			}
		}

		/// <summary>
		/// When false, the VisibleChanged handler closes the dialog with OK as soon as it becomes
		/// visible, and ErmittleOptionenFürSimuliertenFA skips showing it at all.
		/// </summary>
		private bool mustShow = true;
		public bool MustShow
		{
			get
			{
				return mustShow;
			}
		}

		/// <summary>
		/// Used only by ErmittleOptionenFürSimuliertenFA. It does not attach the Closing handler,
		/// so closing such a dialog writes and deletes nothing.
		/// </summary>
		private TechnologieChoozerDialog()
		{
			InitializeComponent();
		}

		public TechnologieChoozerDialog(PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
		{
			InitializeComponent();

			Closing += new CancelEventHandler(KalkulationChoozerDialog_Closing);

			// tech stays null in this mode, so the Closing handler writes costing records instead
			// of changing a technology.
			this.kalkulation = kalkulation;

			this.Text = Fenvito.Globalization.Sprachtools.Translate("Auswahl zur Kalkulation");
			// The chooser's Initialize result decides whether the user must see the dialog.
			mustShow = ucKalkulationsChoozer.Initialize(this.kalkulation.AktuelleTechnologie);
			// Clears the static message buffer so ShowMessages only reports what accumulates
			// during this dialog.
			Technologie.MessagesFürAuftragKopierenReset();
		}

		/// <summary>
		/// Defaults to working on a copy of the given technology.
		/// </summary>
		public TechnologieChoozerDialog(PPS.Planung.Technologien.Technologie tech) : this(tech, true)
		{
		}

		private void TechnologieChoozerDialog_VisibleChanged(object sender, EventArgs e)
		{
			// Setting DialogResult on a modal form closes it. The Closing handler therefore still
			// runs with OK, and mustShow is reset so a later showing behaves normally.
			if (this.mustShow == false)
			{
				DialogResult = DialogResult.OK;
				mustShow = true;
			}
		}

		public TechnologieChoozerDialog(Technologie tech, bool technologieKopieren)
		{
			InitializeComponent();

			Closing += new CancelEventHandler(KalkulationChoozerDialog_Closing);

			Technologie.MessagesFürAuftragKopierenReset();
			this.Text = Fenvito.Globalization.Sprachtools.Translate("Auswahl zur Übernahme");
			// With no technology, tech stays null and mustShow stays true, so closing with OK
			// changes nothing.
			if(tech == null) return;
			// Reuse requires that the same source technology (same ID, unchanged GeändertAm) was
			// used last time, and that the cached result still refers to the same master
			// technology.
			if(UseLastSettings == true && lastTech != null && lastOriginalTechnologie != null && 
				lastOriginalTechnologie.ID == tech.ID && lastOriginalTechnologie.GeändertAm == tech.GeändertAm &&
				lastTech.GetStammtechnologieID() == lastOriginalTechnologie.GetStammtechnologieID())
			{
				UseLastSettings = false;
				// The cached result is copied rather than handed out, so the static cache is not
				// itself edited, and the dialog closes on its own.
				this.tech = lastTech.CopyForAuftrag();
				mustShow = false;
			}
			else
			{
				UseLastSettings = false;
				if(technologieKopieren == true) 
				{
					// Copy mode remembers the technology itself as the source and edits only its
					// copy.
					lastOriginalTechnologie = tech;
					this.tech = tech.CopyForAuftrag();
				}
				else
				{
					// Direct mode edits the given technology and remembers its master technology
					// as the source for the reuse check.
					lastOriginalTechnologie = tech.GetStammtechnologie();
					this.tech = tech;
				}
				mustShow = ucKalkulationsChoozer.Initialize(this.tech);
				// A shown dialog that edits the real technology cannot be cancelled. The cancel
				// button is hidden and OK is moved 90 pixels to the right.
				if(mustShow == true && technologieKopieren == false)
				{
					this.AbbrechenButton.Enabled = false;
					this.AbbrechenButton.Visible = false;
					allowCancel = false;
					this.OkButton.Location = new Point(this.OkButton.Location.X + 90, this.OkButton.Location.Y);
				}
			}
		}

		/// <summary>
		/// Returns true when there was nothing to choose or the user confirmed. Only then are the
		/// out tables filled; otherwise both come back null.
		/// </summary>
		public static bool ErmittleOptionenFürSimuliertenFA(
			PPS.Planung.Technologien.Technologie tech, 
			out System.Collections.Hashtable techPositionen,
			out System.Collections.Hashtable materialZuordnung)
		{
			TechnologieChoozerDialog tcd = new TechnologieChoozerDialog();
			tcd.InitializeComponent();
			tcd.Text = Fenvito.Globalization.Sprachtools.Translate("Auswahl der Fertigungsoptionen für Technologie {0}", tech.Nummer);
			tcd.tech = tech;
			// The technology is used as passed, not copied. Because no Closing handler is
			// attached, it is only read, never saved or deleted.
			tcd.mustShow = tcd.ucKalkulationsChoozer.Initialize(tcd.tech);

			// Short-circuit: when mustShow is false the dialog is never shown.
			bool result = (tcd.mustShow == false || tcd.ShowDialog(FenvitoBaseForm.MainWindow) == DialogResult.OK);
			if(result == true) tcd.SimuliereFertigungsauftrag();
			techPositionen = tcd.ht_techPositionen;
			materialZuordnung = tcd.ht_materialZuordnungen;
			tcd.Dispose();

			return result;
		}

		/// <summary>
		/// True when either the chooser's message text or the static copy-message buffer holds
		/// text.
		/// </summary>
		public bool MustShowMessages()
		{
			return 
				ucKalkulationsChoozer != null &&
				(ucKalkulationsChoozer.MeldungsText.Length > 0 || Technologie.MessagesFürAuftragKopieren.Length > 0);
		}

		/// <summary>
		/// Joins the chooser text and the copy messages with a CRLF, showing either alone when the
		/// other is empty. The static buffer is reset at the end even when nothing was shown.
		/// </summary>
		public void ShowMessages()
		{
			if(ucKalkulationsChoozer != null) 
			{
				if(ucKalkulationsChoozer.MeldungsText.Length > 0 || Technologie.MessagesFürAuftragKopieren.Length > 0) 
				{
					string txt = ucKalkulationsChoozer.MeldungsText;
					if(Technologie.MessagesFürAuftragKopieren.Length > 0)
					{
						if(txt.Length > 0)
						{
							txt = txt + "\r\n" + Technologie.MessagesFürAuftragKopieren;
						}
						else
						{
							txt = Technologie.MessagesFürAuftragKopieren;
						}
					}

					EventLogWindow ew = new EventLogWindow(txt);
					ew.ShowDialog(FenvitoBaseForm.MainWindow);
				}
			}
			Technologie.MessagesFürAuftragKopierenReset();
		}

		/// <summary>
		/// Lists every selected assembly whose technology is not certified. An empty string means
		/// there are none.
		/// </summary>
		public string UnZertifiziert()
		{
			return UnZertifiziert(ucKalkulationsChoozer.KalkulationTreeView.Items, "");
		}

		/// <summary>
		/// Walks operations unconditionally and assemblies only when they are selected. Each hit
		/// appends CRLF + Nummer + " - " + Bezeichnung, so two hits give "\r\nA - x\r\nB - y", with
		/// a leading line break. Other item types are ignored.
		/// </summary>
		private static string UnZertifiziert(TreeListViewItemCollection lvic, string str)
		{
			foreach (KalkulationTreeViewItem item in lvic)
			{
				if (item.Tag is TechnologiePosition)
				{
					str = UnZertifiziert(item.Items, str);
				}
				else if (item.Tag is BaugruppenPosition && PPS.Enumerations.KalkulationStati.IsBgPosSelected(item.KalkulationStati))
				{
					BaugruppenPosition bgPos = (BaugruppenPosition)item.Tag;
					if(bgPos.Technologie.Status != PPS.Enumerations.TechnologieStatus.Zertifiziert) 
					{
						str = str + "\r\n" + bgPos.Nummer + " - " + bgPos.Bezeichnung;
					}
					// Children of a selected assembly are checked whether or not the assembly
					// itself is certified.
					str = UnZertifiziert(item.Items, str);
				}
			}
			return str;
		}

		/// <summary>
		/// Entry point for writing the costing base records from the whole tree. It requires the
		/// Kalkulation constructor, because it reads kalkulation.ID.
		/// </summary>
		public void CreateKalkulationGrundlagenFromKalkulationTreeView()
		{
			CreateKalkulationGrundlagenFromKalkulationTreeView(ucKalkulationsChoozer.KalkulationTreeView.Items, 0, this.kalkulation.ID, null, "");
		}

		/// <summary>
		/// Recursive. parentID 0 means top level, where operations are attached to the Kalkulation
		/// with kalkulationID. Deeper calls pass the parent record and its ID, and kalkulationID 0.
		/// Material, assembly and external-service items cast parent to an operation record, so
		/// they must sit directly under an operation. positionspräfix builds the hierarchical
		/// position number.
		/// </summary>
		private static void CreateKalkulationGrundlagenFromKalkulationTreeView(
			TreeListViewItemCollection lvic, int parentID, int kalkulationID, object parent, string positionspräfix)
		{
			PPSEinrichtung.GetEinrichtung ();
			if (lvic == null)
			{
				throw new System.ApplicationException (Fenvito.Globalization.Sprachtools.Translate ("TreeListViewItemCollection nicht initialisiert!"));
			}

			PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen agg;
			ArtikelModul.Rabatte.RabattCollection rb;
			ArrayList testRabatte;
			int i;

			foreach (KalkulationTreeViewItem item in lvic)
			{
                #region TechnologiePosition
                // Unselected operations are skipped together with their whole subtree.
                if (item.Tag is TechnologiePosition)
				{
					TechnologiePosition techPos = (TechnologiePosition)item.Tag;
					if (PPS.Enumerations.KalkulationStati.IsTechPosSelected(item.KalkulationStati))
					{
						// A top-level operation belongs to the Kalkulation. A nested operation
						// belongs to the assembly record passed as parent.
						if (parentID == 0)
                        {
                            agg = new PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen(new PPS.Planung.Technologien.Kalkulation.Kalkulation(kalkulationID));
                        }
                        else
                        {
                            agg = new PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen((PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkBgGrundlagen)parent);
                        }
						if (parentID == 0)
						{
							agg.KalkulationID = kalkulationID;
						}
						else
						{
							agg.KalkulationBgGrundlagenID = parentID;
						}
						agg.TechnologiePositionID = techPos.ID;
						agg.Bezeichnung = techPos.Arbeitsgang.Bezeichnung;
						agg.Nummer = techPos.Arbeitsgang.Nummer;
						agg.MengeVar = techPos.MengeVar;
						agg.MengeFix = techPos.MengeFix;
						agg.FixeKosten = techPos.Arbeitsgang.FixeKosten;
						agg.Kalkulationssperre = techPos.Kalkulationssperre;
						agg.Ausschuss = techPos.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix;
						agg.AusschussQuote = techPos.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussQuote;
						// Example: top level with PositionsNummer 10 gives "10". Inside an
						// assembly with prefix "10-4711", PositionsNummer 20 gives "10-4711-20".
						agg.AGPositionsnummer = positionspräfix == "" ? techPos.PositionsNummer.ToString() : positionspräfix + "-" + techPos.PositionsNummer;
						// All five times are converted to the same unit (Einheiten ID 11). A
						// missing time is stored as zero in that unit, so the record never holds a
						// null time.
						if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
						{
							agg.TA = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ConvertTo(Einheiten.GetEinheitByID(11));
						}
						else
						{
							agg.TA = new WindowsControlLibrary.WertEinheit(0, Einheiten.GetEinheitByID(11));
						}
						if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn != null)
						{
							agg.TSLohn = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.ConvertTo(Einheiten.GetEinheitByID(11));
						}
						else
						{
							agg.TSLohn = new WindowsControlLibrary.WertEinheit(0, Einheiten.GetEinheitByID(11));
						}
						if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
						{
							agg.TSMaschine = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ConvertTo(Einheiten.GetEinheitByID(11));
						}
						else
						{
							agg.TSMaschine = new WindowsControlLibrary.WertEinheit(0, Einheiten.GetEinheitByID(11));
						}
						if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
						{
							agg.Wartezeit = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.ConvertTo(Einheiten.GetEinheitByID(11));
						}
						else
						{
							agg.Wartezeit = new WindowsControlLibrary.WertEinheit(0, Einheiten.GetEinheitByID(11));
						}
						if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
						{
							agg.Transportzeit = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ConvertTo(Einheiten.GetEinheitByID(11));
						}
						else
						{
							agg.Transportzeit = new WindowsControlLibrary.WertEinheit(0, Einheiten.GetEinheitByID(11));
						}
						// The operation is saved before its resources and children are written,
						// because they use agg.ID as their parent key.
						agg.Save();						
						// Resources are written only when the status does not show the operation
						// as an external service and shows materials and assemblies.
						if(!PPS.Enumerations.KalkulationStati.MustShowFremdleistung(item.KalkulationStati) && 
							PPS.Enumerations.KalkulationStati.MustShowMaterialUndBaugruppen(item.KalkulationStati))
						{
							foreach (EigenleistungRessourcen eigenleistungRessource in techPos.Arbeitsgang.Eigenleistung.Ressourcen)
							{
								PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkResGrundlagen kalkRes = new PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkResGrundlagen(agg);
								kalkRes.Bezeichnung = eigenleistungRessource.Ressource.Bezeichnung;
								kalkRes.Nummer = eigenleistungRessource.Ressource.Nummer;
								kalkRes.RessourcenTyp = eigenleistungRessource.Ressource.StrukturTyp;
								kalkRes.IsRüster = eigenleistungRessource.Einrichter;
								kalkRes.IsBearbeiter = eigenleistungRessource.Bearbeiter;
								kalkRes.KostenTA = eigenleistungRessource.KostenTAmin;
								// Human resources are costed with the wage time rate, all others
								// with the machine time rate.
								if(eigenleistungRessource.Ressource.IsHumanRessource == true)
								{
									kalkRes.KostenTS = eigenleistungRessource.KostenTSminLohn;
								}
								else
								{
									kalkRes.KostenTS = eigenleistungRessource.KostenTSminMasch;
								}
								kalkRes.KostenFix = eigenleistungRessource.KostenFix;
								kalkRes.KalkAGGrundlagenID	= agg.ID;
								kalkRes.Save();
							}
						}

						// Children get this operation as parent, and its position number becomes
						// their prefix.
						CreateKalkulationGrundlagenFromKalkulationTreeView(item.Items, agg.ID, 0, agg, agg.AGPositionsnummer);
					}
				}
                #endregion

                #region MaterialPosition
                else if (item.Tag is MaterialPosition)
				{
					// Unselected materials and customer-supplied materials produce no record.
					if (PPS.Enumerations.KalkulationStati.IsMatPosSelected(item.KalkulationStati))
					{
						MaterialPosition matPos = (MaterialPosition)item.Tag;

						if(matPos.IsKundenbeistellung == false)
						{
							PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkMatGrundlagen kalkMat = new PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkMatGrundlagen((PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen)parent);
							kalkMat.Bezeichnung			= matPos.PrintBezeichnung;
							kalkMat.Nummer				= matPos.PrintNummer;
							kalkMat.MaterialFaktor		= matPos.MaterialFaktor;
							kalkMat.TechPosID			= matPos.TechPosID;
							// Direct articles keep their quantities unconverted and get variant ID
							// 1. Catalogue articles are converted to the base article's PPS unit
							// and use its default variant.
							if(matPos.IsDirektArtikel)
							{
								kalkMat.MengeVar = matPos.GetMengeVar();
								kalkMat.MengeFix = matPos.MengeFix;
								kalkMat.EK = matPos.EKP;
								kalkMat.VariantenID = 1;
							}
							else
							{
								kalkMat.MengeVar = matPos.GetMengeVar().ConvertTo(matPos.Artikel.BasisArtikel.PPSEinheit);
								kalkMat.MengeFix = matPos.MengeFix.ConvertTo(matPos.Artikel.BasisArtikel.PPSEinheit);
								kalkMat.EK = matPos.EKP;
								kalkMat.VariantenID = matPos.Artikel.BasisArtikel.DefaultVariante.ID;
								// A costing lock on the base article zeroes EK and Kosten,
								// overriding the EKP set just above.
								if(matPos.Artikel.BasisArtikel.Kalkulationssperre == true)
								{
									kalkMat.EK = 0;
									kalkMat.Kosten = 0;
								}
							}
							kalkMat.KalkAGGrundlagenID = parentID;
							kalkMat.MaterialBezug = matPos.MaterialBaugruppenBezug;
							kalkMat.Save();
						}
					}
				}
                #endregion

                #region Baugruppen
                else if (item.Tag is BaugruppenPosition)
				{
					// An uncertified assembly is reported and left out together with everything
					// below it. The progress bar is paused around the notification and resumed
					// afterwards.
					if (PPS.Enumerations.KalkulationStati.IsBgPosSelected(item.KalkulationStati))
					{
						BaugruppenPosition bgPos = (BaugruppenPosition)item.Tag;

						if(bgPos.Technologie.Status != PPS.Enumerations.TechnologieStatus.Zertifiziert) 
						{
							ProgressDialogAsync.SuspendProgressbar();
							FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Technoglogie {0} - {1} ist nicht zertifiziert! Sie wurde nicht mit in die Kalkulation aufgenommen.", bgPos.Nummer, bgPos.Bezeichnung));
							ProgressDialogAsync.ResumeProgressbar(null);
						}
						else
						{
							PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkBgGrundlagen kalkBg = new PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkBgGrundlagen((PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen)parent);
							kalkBg.Losgroesse			= bgPos.Technologie.Losgröße.ConvertTo(bgPos.Technologie.BasisArtikel.PPSEinheit);
							kalkBg.Bezeichnung			= bgPos.Bezeichnung;
							// A null Zeichnungsnummer is stored as an empty string.
							if(bgPos.Technologie.BasisArtikel.Zeichnungsnummer != null && bgPos.Technologie.BasisArtikel.Zeichnungsnummer != "")
							{
								kalkBg.Zeichnungsnummer = bgPos.Technologie.BasisArtikel.Zeichnungsnummer;
							}
							else
							{
								kalkBg.Zeichnungsnummer = "";
							}
							kalkBg.Nummer				= bgPos.Nummer;
							kalkBg.MengeVar				= bgPos.GetMengeVar().ConvertTo(bgPos.Technologie.BasisArtikel.PPSEinheit);
							kalkBg.MengeFix				= bgPos.MengeFix.ConvertTo(bgPos.Technologie.BasisArtikel.PPSEinheit);
							kalkBg.VariantenID			= bgPos.Technologie.BasisArtikel.DefaultVariante.ID;
							// Showing the assembly's own positions marks it as made in-house;
							// otherwise it is costed as taken from stock.
							if(PPS.Enumerations.KalkulationStati.MustShowBaugruppenPositionen(item.KalkulationStati))
							{
								kalkBg.Baugruppenbezugsart	= PPS.Planung.Technologien.Kalkulation2.Datenklassen.BaugruppenBezugsArt.Eigenfertigung;
							}
							else
							{
								kalkBg.Baugruppenbezugsart	= PPS.Planung.Technologien.Kalkulation2.Datenklassen.BaugruppenBezugsArt.Lagerentnahme;
							}
							kalkBg.KalkAGGrundlagenID	= parentID;
							kalkBg.BaugruppenBezug		= bgPos.MaterialBaugruppenBezug;
							kalkBg.TechPosMatZuOrdnungID = bgPos.MatZuOrdnungID;
							if(bgPos.Technologie.BasisArtikel.Kalkulationssperre == true)
							{
								kalkBg.EK = 0;
								kalkBg.Kosten = 0;
							}
							kalkBg.Save();

							// Assembly children get the prefix extended by the assembly number,
							// e.g. "10" and 4711 give "10-4711".
							CreateKalkulationGrundlagenFromKalkulationTreeView(item.Items, kalkBg.ID, 0, kalkBg, positionspräfix + "-" + kalkBg.Nummer);
						}
					}
				}
                #endregion

                #region Fremdleistungspositionen
                else if (item.Tag is FremdleistungTechPos)
				{
					// External-service items have no selection check and are always written.
					FremdleistungTechPos techFremdPos = (FremdleistungTechPos)item.Tag;

					PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkFLGrundlagen KalkFLGrundlagen = new PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkFLGrundlagen((PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen)parent);
					
					KalkFLGrundlagen.ArtikelNummer = techFremdPos.ArtikelNummer;
					KalkFLGrundlagen.ArtikelBezeichnung = techFremdPos.ArtikelBezeichnung;
					KalkFLGrundlagen.TechPosID = techFremdPos.TechPosID;
					KalkFLGrundlagen.KalkAGGrundlagenID = parentID;
					KalkFLGrundlagen.WertBeistellungen = techFremdPos.Beistellwert;

					rb = ArtikelModul.Rabatte.RabattCollection.TechnologiePositionStaffelpreise(techFremdPos.TechPosID);
					testRabatte = new System.Collections.ArrayList();
					// Collects the price-list entries whose supplier has no order block.
					for(i = 0; i < rb.Rabatte.Length; i++ )
					{
						if(((GeschäftspartnerModul.Geschäftspartner)rb.Rabatte[i].Lieferant).Auftragssperre == false) testRabatte.Add(rb.Rabatte[i]);
					}
					// A supplier is set only when at least one supplier is unblocked and the price
					// list has exactly one entry. With two entries, no supplier is set.
					if(testRabatte.Count > 0)
					{
						if(rb != null && rb.Rabatte != null && rb.Rabatte.Length == 1)
						{
							KalkFLGrundlagen.LieferantenID = ((GeschäftspartnerModul.Geschäftspartner)rb.Rabatte[0].Lieferant).ID;
						}
					}

					KalkFLGrundlagen.Save();
				}
                #endregion

                #region UnknownTag
                else throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Unbekannter Tag - Typ bei der Überführung der Controldaten in Datenklassen!"));
                #endregion
            }
        }

		/// <summary>
		/// Public route for applying the tree to the working technology. It enters edit mode,
		/// applies, saves and leaves edit mode, and does nothing without a technology.
		/// </summary>
		public void CreateTechnologieForFertigungsauftragFromKalkulationTreeView()
		{
			if(this.tech != null) 
			{
				this.tech.QueryEditmode();
				CreateTechnologieForFertigungsauftragFromKalkulationTreeView(ucKalkulationsChoozer.KalkulationTreeView.Items);
				this.tech.Save("Überführung in Fertigungsauftrag!", false);
				this.tech.LeaveEditmode();
			}
		}

		/// <summary>
		/// Records the KalkulationStati of every operation and of every material or assembly link.
		/// For a repeated ID the first occurrence is kept. It descends into all operations and
		/// assemblies regardless of selection, ignores other tags, and needs the tables created by
		/// SimuliereFertigungsauftrag first.
		/// </summary>
		private void SimuliereFertigungsauftragAusKalkulationTreeView(TreeListViewItemCollection lvic)
		{
			if (lvic == null)
			{
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("TreeListViewItemCollection nicht initialisiert!"));
			}

			foreach (KalkulationTreeViewItem item in lvic)
			{
				if (item.Tag is TechnologiePosition)
				{
					if(ht_techPositionen.ContainsKey(((TechnologiePosition)item.Tag).ID) == false) 
						ht_techPositionen.Add(((TechnologiePosition)item.Tag).ID, item.KalkulationStati);
					SimuliereFertigungsauftragAusKalkulationTreeView(item.Items);
				}
				else if (item.Tag is MatZuordnungBase)
				{
					if(ht_materialZuordnungen.ContainsKey(((MatZuordnungBase)item.Tag).MatZuOrdnungID) == false) 
						ht_materialZuordnungen.Add(((MatZuordnungBase)item.Tag).MatZuOrdnungID, item.KalkulationStati);
					if (item.Tag is BaugruppenPosition)
					{
						SimuliereFertigungsauftragAusKalkulationTreeView(item.Items);
					}
				}
			}
		}

		/// <summary>
		/// Applies the choices to tech. Selected operations and assemblies get their
		/// in-house/external or in-house/stock flags and are descended into. Unselected operations,
		/// materials and assemblies are removed from the technology tree. Selected materials are
		/// left unchanged.
		/// </summary>
		private void CreateTechnologieForFertigungsauftragFromKalkulationTreeView(TreeListViewItemCollection lvic)
		{
			if (lvic == null)
			{
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("TreeListViewItemCollection nicht initialisiert!"));
			}

			foreach (KalkulationTreeViewItem item in lvic)
			{
				if (item.Tag is TechnologiePosition)
				{
					if (PPS.Enumerations.KalkulationStati.IsTechPosSelected(item.KalkulationStati))
					{
						// Positions are matched by PosID inside tech, because the tree item's
						// object and the technology's own position are updated separately.
						SetTechPosEigenOrFremd(PPS.Enumerations.KalkulationStati.IsTechPosEigenOrFremd(item.KalkulationStati), ((TechnologiePosition)item.Tag), tech);
						// An operation switched to external service loses its materials,
						// assemblies and resources.
						if(((TechnologiePosition)item.Tag).CanFremdleistung == true)
						{
							((TechnologiePosition)item.Tag).DeleteMaterialBaugruppenRessourcen();
						}

						CreateTechnologieForFertigungsauftragFromKalkulationTreeView(item.Items);
					}
					else
					{
						DeleteTechPos(((TechnologiePosition)item.Tag).PosID, tech);
					}
				}
				else if (item.Tag is MaterialPosition)
				{
					if (! PPS.Enumerations.KalkulationStati.IsMatPosSelected(item.KalkulationStati))
					{
						DeleteMatPos(((MaterialPosition)item.Tag).MatZuOrdnungID, tech);
					}
				}
				else if (item.Tag is BaugruppenPosition)
				{
					if (PPS.Enumerations.KalkulationStati.IsBgPosSelected(item.KalkulationStati))
					{
						SetBgPosEigenOrLager(PPS.Enumerations.KalkulationStati.IsBgPosEigenOrLager(item.KalkulationStati), ((BaugruppenPosition)item.Tag).MatZuOrdnungID, tech);
						CreateTechnologieForFertigungsauftragFromKalkulationTreeView(item.Items);
					}
					else
					{
						DeleteBgPos(((BaugruppenPosition)item.Tag).MatZuOrdnungID, tech);
					}
				}
				else if (item.Tag is FremdleistungTechPos)
				{
					//Do Nothing
				}
				else throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Unbekannter Tag - Typ beim Abgleich der Controldaten mit der Technologie!"));
			}
		}

		/// <summary>
		/// Depth-first search through the positions and into each assembly's technology. It returns
		/// true after the first removal, so the loop does not continue over the changed collection.
		/// </summary>
		private static bool DeleteTechPos(int techPosID, PPS.Planung.Technologien.Technologie tech)
		{
			foreach (PPS.Planung.Technologien.TechnologiePosition pos in tech.Positioncollection)
			{
				if(pos.PosID == techPosID) 
				{
					tech.Positioncollection.Remove(pos);
					return true;
				}
				foreach (PPS.Planung.Technologien.BaugruppenPosition bg in pos.BaugruppenCollection)
				{
					if(DeleteTechPos(techPosID, bg.Technologie)) return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Removes the material link and then the matching entry from the operation's in-house
		/// material list. That list is scanned from the end so indices stay valid, and only the
		/// first match is removed.
		/// </summary>
		private static bool DeleteMatPos(int matPosID, PPS.Planung.Technologien.Technologie tech)
		{
			foreach (PPS.Planung.Technologien.TechnologiePosition pos in tech.Positioncollection)
			{
				foreach (PPS.Planung.Technologien.MaterialPosition mat in pos.MaterialCollection)
				{
					if(mat.MatZuOrdnungID == matPosID) 
					{
						ArtikelModul.Artikel artikelToRemove = mat.Artikel;
						pos.MaterialCollection.Remove(mat, true);

						if(artikelToRemove != null && pos.Arbeitsgang.Eigenleistung != null)
						{
							for(int i = pos.Arbeitsgang.Eigenleistung.Materialien.Count - 1; i >= 0; i--)
							{
								PPS.Planung.Arbeitsgänge.EigenleistungMaterial eigenMatr = ((PPS.Planung.Arbeitsgänge.EigenleistungMaterial)pos.Arbeitsgang.Eigenleistung.Materialien[i]);
								if(eigenMatr.VariantenID == artikelToRemove.VariantenID)
								{
									// Direct articles are written with variant ID 1, so for IDs of
									// 1 or less the direct-article name must also match before the
									// entry is removed.
									if(artikelToRemove.VariantenID > 1 || artikelToRemove.Bezeichnung == eigenMatr.DirektArtikelBezeichnung)
									{
										pos.Arbeitsgang.Eigenleistung.RemoveEigenleistungMaterial(eigenMatr);
										eigenMatr.Delete();
										break; 
									}
								}
							}
						}
						return true;
					}
				}

				foreach (PPS.Planung.Technologien.BaugruppenPosition bg in pos.BaugruppenCollection)
				{
					if(DeleteMatPos(matPosID, bg.Technologie)) return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Finds an assembly link by MatZuOrdnungID anywhere in the nested technologies and removes
		/// it. It returns true on the first removal.
		/// </summary>
		private static bool DeleteBgPos(int bgPosID, PPS.Planung.Technologien.Technologie tech)
		{
			foreach (PPS.Planung.Technologien.TechnologiePosition pos in tech.Positioncollection)
			{
				foreach (PPS.Planung.Technologien.BaugruppenPosition bgPos in pos.BaugruppenCollection)
				{
					if(bgPos.MatZuOrdnungID == bgPosID) 
					{
						pos.BaugruppenCollection.Remove(bgPos, true);
						return true;
					}
					foreach (PPS.Planung.Technologien.BaugruppenPosition bg in pos.BaugruppenCollection)
					{
						if(DeleteBgPos(bgPosID, bg.Technologie)) return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Sets the flags on both the tree's position object and the technology's own position.
		/// eigen true gives CanEigenleistung true and CanFremdleistung false. Both lose IsOptional,
		/// and the position is written back.
		/// </summary>
		private static bool SetTechPosEigenOrFremd(bool eigen, PPS.Planung.Technologien.TechnologiePosition techPos, PPS.Planung.Technologien.Technologie tech)
		{
			foreach (PPS.Planung.Technologien.TechnologiePosition pos in tech.Positioncollection)
			{
				if(techPos.PosID == pos.PosID) 
				{
					techPos.CanEigenleistung = eigen;
					pos.CanEigenleistung = eigen;
					techPos.CanFremdleistung = !eigen;
					pos.CanFremdleistung = !eigen;
					techPos.IsOptional = false;
					pos.IsOptional = false;
					tech.Positioncollection.UpdateSinglePosition(pos, true);
					return true;
				}
				foreach (PPS.Planung.Technologien.BaugruppenPosition bgPos in pos.BaugruppenCollection)
				{
					if(SetTechPosEigenOrFremd(eigen, techPos, bgPos.Technologie)) return true;
				}
			}
			return false;
		}

		/// <summary>
		/// eigen true marks the assembly as made in-house, false as purchased. It is made
		/// non-optional and its position's assembly collection is written back.
		/// </summary>
		private static bool SetBgPosEigenOrLager(bool eigen, int bgPosID, PPS.Planung.Technologien.Technologie tech)
		{
			foreach (PPS.Planung.Technologien.TechnologiePosition pos in tech.Positioncollection)
			{
				foreach (PPS.Planung.Technologien.BaugruppenPosition bgPos in pos.BaugruppenCollection)
				{
					if(bgPosID == bgPos.MatZuOrdnungID)
					{
						bgPos.CanEigenleistung = eigen;
						bgPos.CanEinkauf = !eigen;
						bgPos.OptionalSelected = OptionalSelected.NonOptional;
						pos.BaugruppenCollection.Update(pos.PosID, true);
						return true;
					}
					if(SetBgPosEigenOrLager(eigen, bgPosID, bgPos.Technologie)) return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Makes every material non-optional. It recurses only into assemblies that are made
		/// in-house, so materials of purchased assemblies stay as they are.
		/// </summary>
		private static void SetMatPosNonOptional(PPS.Planung.Technologien.Technologie tech)
		{
			foreach (PPS.Planung.Technologien.TechnologiePosition pos in tech.Positioncollection)
			{
				foreach (PPS.Planung.Technologien.MaterialPosition mat in pos.MaterialCollection)
				{
					mat.OptionalSelected = OptionalSelected.NonOptional;
				}
				pos.MaterialCollection.Update(pos.PosID);

				foreach (PPS.Planung.Technologien.BaugruppenPosition bgPos in pos.BaugruppenCollection)
				{
					if(bgPos.CanEigenleistung == true)
					{
						SetMatPosNonOptional(bgPos.Technologie);
					}
				}
			}
		}

		/// <summary>
		/// Order matters here. Edit mode is requested first. A non-OK close either is refused or
		/// deletes the working technology. Validation then runs, and only afterwards are costing
		/// records or technology changes written.
		/// </summary>
		private void KalkulationChoozerDialog_Closing(object sender, CancelEventArgs e)
		{
			if(this.tech != null) 
			{
				this.tech.QueryEditmode();
			}
			if(DialogResult == DialogResult.OK)
			{
				// Caches the confirmed working technology for a later UseLastSettings reuse. In
				// Kalkulation mode this sets the cache to null.
				lastTech = this.tech;
				if(this.tech != null) 
				{
					SetMatPosNonOptional(this.tech);
				}
			}
			else
			{
				if(allowCancel == false)
				{
					// A non-cancellable dialog stays open on any close other than OK.
					e.Cancel = true;
					return;
				}
				if(this.tech != null)
				{
					// Clears the cache when it points at the technology about to be deleted, so it
					// is not reused afterwards.
					if(lastTech == this.tech) lastTech = null;
					this.tech.Delete();
				}
				return;
            }

            // A failed chooser validation keeps the dialog open.
            if (!ucKalkulationsChoozer.Validate ())
            {
                e.Cancel = true;
                return;
            }

			if(kalkulation != null)
			{
				try
				{
					// Create KalkulationGrundlagen
					CreateKalkulationGrundlagenFromKalkulationTreeView(ucKalkulationsChoozer.KalkulationTreeView.Items, 0, this.kalkulation.ID, null, "");
				}
				catch (System.ApplicationException)
				{
					// A missing tree or an unknown item type surfaces as Abort instead of OK.
					// Records saved before the exception are not removed here.
					DialogResult = DialogResult.Abort;
				}
			
			}
			else if(this.tech != null)
			{
				CreateTechnologieForFertigungsauftragFromKalkulationTreeView(ucKalkulationsChoozer.KalkulationTreeView.Items);
				this.tech.Save("Überführung in Fertigungsauftrag!", false);
				this.tech.LeaveEditmode();
			}
		}

		/// <summary>
		/// Creates fresh tables on each call, so results from an earlier run are dropped.
		/// </summary>
		private void SimuliereFertigungsauftrag()
		{
			this.ht_techPositionen = new Hashtable();
			this.ht_materialZuordnungen = new Hashtable();
			this.SimuliereFertigungsauftragAusKalkulationTreeView(ucKalkulationsChoozer.KalkulationTreeView.Items);
		}

		/// <summary>
		/// Designer layout: the chooser fills a group box that fills the dialog. It also hooks
		/// VisibleChanged, which gives every constructor the automatic close when mustShow is
		/// false.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbChoozer = new System.Windows.Forms.GroupBox();
			this.ucKalkulationsChoozer = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationsChoozer();
			this.gbChoozer.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbChoozer
			// 
			this.gbChoozer.Controls.Add(this.ucKalkulationsChoozer);
			this.gbChoozer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbChoozer.Location = new System.Drawing.Point(0, 0);
			this.gbChoozer.Name = "gbChoozer";
			this.gbChoozer.Size = new System.Drawing.Size(906, 535);
			this.gbChoozer.TabIndex = 1001;
			this.gbChoozer.TabStop = false;
			// 
			// ucKalkulationsChoozer
			// 
			this.ucKalkulationsChoozer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKalkulationsChoozer.Location = new System.Drawing.Point(3, 17);
			this.ucKalkulationsChoozer.Name = "ucKalkulationsChoozer";
			this.ucKalkulationsChoozer.Size = new System.Drawing.Size(900, 515);
			this.ucKalkulationsChoozer.TabIndex = 0;
			// 
			// TechnologieChoozerDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(906, 575);
			this.Controls.Add(this.gbChoozer);
			this.Name = "TechnologieChoozerDialog";
			this.Text = "Kalkulationsauswahl";
			this.VisibleChanged += new System.EventHandler(this.TechnologieChoozerDialog_VisibleChanged);
			this.Controls.SetChildIndex(this.gbChoozer, 0);
			this.gbChoozer.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is only ever null in this class, so in practice only the base disposal
			// does work.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	}
}
