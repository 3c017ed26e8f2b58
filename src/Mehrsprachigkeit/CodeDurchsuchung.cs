/*
 * Scans one C# source file for user-visible German texts, turns each into a compact key and
 * records new keys with a pixel width in the StringKey table. Quellcode_Auslesen reads the file
 * line by line. Lines with a Fenvito.Globalization.Sprachtools.Translate call are split into their
 * quoted arguments. Inside InitializeComponent, each designer block between comment headers is cut
 * out and searched for ToolTipText assignments, SetToolTip calls and a Text assignment. Each text
 * goes through Sonderzeichen_entfernen to form its key, and a key is skipped when it is in the
 * caller's KeyKontrolle list or was already read from this file. The fields Deutsch, TextBreite,
 * aktuellerText, font1 and Zeichenlänge carry state between these steps and across calls, and
 * Daten_in_DB_schreiben runs once at the end to adjust stored widths and insert the remaining
 * keys.
 */
namespace Mehrsprachigkeit
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;

	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;

	public class CodeDurchsuchung : System.Windows.Forms.Form
	{
		public ArrayList TextDeutsch;
		private System.ComponentModel.Container components;
		/// <summary>
		/// Width as a decimal string, handed from one parsing step to the next: Translate texts,
		/// tooltip texts and multi-line GUI texts get "100000", and a block's Text gets the value
		/// from Size_auslesen, possibly widened in the GUIText step.
		/// </summary>
		string TextBreite = "";
		/// <summary>
		/// Written by Size_auslesen with the Text value of the current designer block and read by
		/// the GUIText step right after it.
		/// </summary>
		public string aktuellerText = "";
		/// <summary>
		/// Set on every Quellcode_Auslesen call and used for measuring both there and in
		/// Daten_in_DB_schreiben.
		/// </summary>
		public Font font1;
		/// <summary>
		/// Longest GUI text length in characters seen by this instance; the GUIText step only ever
		/// raises it.
		/// </summary>
		private int Zeichenlänge;

		/// <summary>
		/// Flat list of pairs, display text followed by its key; it is never cleared here, so it
		/// grows across calls and the GUIText step checks new texts against all of it.
		/// </summary>
		public ArrayList Deutsch = new ArrayList();

		public CodeDurchsuchung()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Managed components are disposed only when called with disposing true, not from a
		/// finalizer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
		}
		#endregion

		#region Property
		/// <summary>
		/// Gibt die Länge des größten Strings auf der MaskenLänge zurück
		/// </summary>
		public int zeichenlänge
		{
			get
			{
				return this.Zeichenlänge;
			}
			set
			{
				this.Zeichenlänge = value;
			}
		}
		#endregion

		#region Quellcode_Auslesen()
		/// <summary>
		/// Returns gelesen, the keys met in this file, and as side effects fills Deutsch, sets
		/// Zeichenlänge and writes new keys to the database.
		/// </summary>
		public ArrayList Quellcode_Auslesen(ArrayList KeyKontrolle, string datei, Font font1)
		{
			ArrayList StringKey = new ArrayList();
			ArrayList NewSize = new ArrayList();
			ArrayList gelesen = new ArrayList();
			string[] restpfad = new string[50];
			string zeile = "";
			this.font1 = font1;

			// The stream goes to the StreamReader below, whose using block disposes both.
			FileStream fs = new FileStream(datei, FileMode.Open, FileAccess.Read, FileShare.Read );

			datei.Trim();
			// Example: a path ending in "\Form1.cs" splits into pieces ending with "Form1" and
			// "cs", so maske is "Form1".
			restpfad = datei.Split(new char[] { '.', ' ', '\\' }, 50);
			string maske = restpfad[restpfad.Length - 2];
			// Used as a regex pattern; "()" is an empty group there, so the pattern matches any
			// line containing "void InitializeComponent".
			string designer = "void InitializeComponent()";

			// -1 means no brace has been counted yet. The first brace of either kind resets it to
			// 0 before counting, so the opening brace of InitializeComponent brings it to 1.
			int schleife = -1;
			// DesignAnfang is true while lines are treated as designer code. DesignEnde becomes
			// true once the declaration lines before the first comment have been read, so that
			// read happens at most once per call.
			bool DesignAnfang = false;
			bool DesignEnde = false;

			using (StreamReader reader = new StreamReader(fs, Encoding.Default))
			{
				// Lines between the opening of InitializeComponent and its first comment line;
				// Size_auslesen searches them for a control's declaration.
				ArrayList MetaCommentBlock = new ArrayList();

				while ((zeile = reader.ReadLine()) != null)
				{
					#region TranslatedCodeblock
					// Checked on every line, inside InitializeComponent or not, before the
					// designer handling; a matching line can still go through the designer branch
					// below as well.
					if (Regex.IsMatch(zeile, @"Fenvito\.Globalization\.Sprachtools\.Translate", RegexOptions.IgnorePatternWhitespace))
					{
						// Texts from Translate calls get this fixed, very large width, and tooltip
						// texts and multi-line GUI texts below receive the same value.
						this.TextBreite = "100000"; // Maximaltext	

						ArrayList TextZeile = new ArrayList();

						TextZeile.Add(zeile);

						// Falls der Codeblock über mehrere Zeilen geht, werden die Folgezeilen eingelesen und combiniert
						while (zeile.EndsWith(",") && zeile != null)
						{
							zeile = reader.ReadLine();
							TextZeile.Add(zeile);
						}

						// TextZeile holds the matched line plus every following line that ended in
						// a comma; each is parsed on its own, so texts are gathered per physical
						// line.
						for (int i = 0; i < TextZeile.Count; i++)
						{
							string eintrag = TextZeile[i].ToString();
							ArrayList texteclean = this.Translate_auslesen(eintrag);

							for (int j = 0; j < texteclean.Count; j++)
							{
								eintrag = texteclean[j].ToString();

								if (eintrag != "" && eintrag != " ")
								{
									#region Control
									// Real control characters are written back as escape
									// sequences, so a tab in a text is stored as backslash and t;
									// the tooltip and GUIText steps below convert in the opposite
									// direction.
									eintrag = eintrag.Replace("\n", @"\n");
									eintrag = eintrag.Replace("\r", @"\r");
									eintrag = eintrag.Replace("\t", @"\t");
									eintrag = eintrag.Replace("\f", @"\f");
									string text = eintrag;
									// Example: "Daten speichern" gives the key "datenSpeichern",
									// while text keeps the display form for Deutsch.
									eintrag = Sonderzeichen_entfernen(eintrag);
									if (eintrag != "" && eintrag != " ")
									{
										// key becomes true when the derived key equals an entry of
										// KeyKontrolle or of gelesen; both checks are linear
										// string comparisons.
										bool key = false;
										for (int m = 0; m < KeyKontrolle.Count; m++)
										{
											if (eintrag == KeyKontrolle[m].ToString())
												key = true;
										}
										// damit die Keys nicht in die Liste kommen die bereits gelesen wurden
										for (int m = 0; m < gelesen.Count; m++)
										{
											if (eintrag == gelesen[m].ToString())
												key = true;

										}
										// Falls der Key bereits in KeyKontrolle vorhanden ist, wird er nicht in die Liste aufgenommen
										if (!key)
										{
											// Deutsch gets text and key as two entries, while
											// StringKey and NewSize stay parallel: entry n of one
											// belongs to entry n of the other.
											Deutsch.Add(text);
											Deutsch.Add(eintrag);
											StringKey.Add(eintrag);
											NewSize.Add(TextBreite);
										}
										// Recorded even when skipped, so a later duplicate in the
										// same file is skipped too.
										gelesen.Add(eintrag);
									}
									#endregion
								}
							}
						}
					}
					#endregion


					if (Regex.IsMatch(zeile, designer))
					{
						DesignAnfang = true;					
					}

					if (DesignAnfang == true)
					{
						#region ClosingBrackets
						// Every brace on the line counts, including braces inside strings or
						// comments. Example: a line holding only "{" after the method header takes
						// schleife from -1 to 0 and then to 1.
						char[]bracketCount = new char[zeile.Length];

						bracketCount = zeile.ToCharArray(0,zeile.Length);

						for (int i=0;i<bracketCount.Length;i++)
						{
							if (bracketCount[i] == '{')
							{
								if (schleife == -1)
									schleife = 0;
							
								schleife++;
							}
							else if (bracketCount[i] == '}')
							{
								if (schleife == -1)
									schleife = 0;
							
								schleife--;
							}
						}
						#endregion

						// schleife is 1 right after the body's opening brace, which is where the
						// declaration lines are gathered.
						if (schleife == 1 && DesignEnde == false)
						{
							#region Metacommentblock_find
							string gefunden = "";

							// Reads until a line contains both "//" and a space. At end of file or
							// at "#endregion" the list is cleared and gefunden gets a sentinel
							// that meets the condition, ending the loop, and schleife 0 ends
							// designer mode below.
							while (!Regex.IsMatch(gefunden, "//" ) || !Regex.IsMatch(gefunden, " "))
							{
								gefunden = reader.ReadLine();
								MetaCommentBlock.Add(gefunden);

								if (gefunden == null)
								{
									MetaCommentBlock.Clear();
									gefunden = "\t\t//  ";
									schleife = 0;
								}
								else if (Regex.IsMatch(gefunden, "#endregion"))
								{
									MetaCommentBlock.Clear();
									gefunden = "\t\t//  ";
									schleife = 0;
								}
							}

							// The line after that first comment line becomes zeile and goes
							// through the checks below; at end of file it becomes "" and designer
							// mode ends.
							zeile = reader.ReadLine();

							if (zeile == null)
							{
								schleife = 0;
								zeile = "";
							}
						
							DesignEnde = true;
							#endregion
						}

						// überstrenge Filter
						if (zeile.StartsWith("//"))
						{
							// Only comments starting at column 0 end designer mode; indented
							// designer comments do not start with "//" and reach the block parser
							// below.
							zeile = " ";
							schleife = 0;
						}

						// A line containing "//" is a comment header, and the statements after it
						// form the block that is searched for texts.
						if (Regex.IsMatch(zeile,"//"))
						{
							#region DesignerBlock ausschneiden und parsen.
							ArrayList readBlock = new ArrayList();
							string lines = "";
							lines = zeile;
							if (lines != null)
							{
								string line = "";

								line = lines;
								// Skips the run of comment lines so that line holds the block's
								// first statement. At end of file the sentinel stops the loop,
								// lines stays null so no block is parsed, and schleife 0 ends
								// designer mode.
								while (Regex.IsMatch( line, "//" ))
								{
									lines = reader.ReadLine();
									
									line = lines;
									if (lines == null)
									{
										line = "\t\t//  ";
										lines = null;
										schleife = 0;
									}
								}

								if (lines != null)
								{
									// The first statement and every line after it, up to and
									// including the next one with "//" or "#endregion", go into
									// readBlock. End of file clears the block, a ResumeLayout line
									// is stored and then stops the loop via the "//" sentinel, and
									// "#endregion" ends designer mode after this block.
									readBlock.Add(lines);
								
									while (!Regex.IsMatch(lines, "//" ) && !Regex.IsMatch(lines, "#endregion"))
									{
										lines = reader.ReadLine();
									
										readBlock.Add(lines);

										if (lines == null)
										{
											lines = "//";
											readBlock.Clear();
										}
										else if (Regex.IsMatch(lines, "this.ResumeLayout"))
										{
											lines = "//";
										}
										else if (Regex.IsMatch(lines, "#endregion"))
										{
											schleife = 0;
										}
									}

									#region ToolTipText
									for (int i = 0; i < readBlock.Count; i++)
									{
										lines = readBlock[i].ToString();

										// Matches assignments such as ".ToolTipText = " or
										// ".ToolTipText += "; exactly one space or star must
										// follow the name before any further plus or star signs
										// and the equals sign.
										if (Regex.IsMatch(lines, ".ToolTipText[ *](||[+*])+="))
										{
											this.TextBreite = "100000"; // Maximaltext	

											ArrayList texteclean = new ArrayList();

											texteclean.Add(lines);

											// Falls der Codeblock über mehrere Zeilen geht, werden die Folgezeilen eingelesen und combiniert
											while ((lines.EndsWith(",") || lines.EndsWith("+")) && lines != null )
											{
												// i is the scan index, so continuation lines are
												// consumed here and not examined again as statements
												// of their own.
												i++;
												lines = readBlock[i].ToString();
											
												texteclean.Add(lines);
											}

											// The first line loses a trailing plus, spaces and
											// closing quote; if it then ends in ");" the statement
											// is complete and nothing is appended.
											string zusammen = texteclean[0].ToString();

											zusammen = zusammen.TrimEnd(new char[] {'+'});
											zusammen = zusammen.TrimEnd(new char[] {' '});
											zusammen = zusammen.TrimEnd(new char[] {'"'});

											// Dieser Abschnitt dient dazu Text der mit + in einer Datei eingelesen wird, zusammenzuführen			
											if (!zusammen.EndsWith(");") )
											{
												// Continuation lines ending in "+" are appended
												// without surrounding quotes, spaces and plus, and
												// one ending in ");" without its leading quote; any
												// other line is not appended.
												for (int j = 1; j < texteclean.Count; j++)
												{
													string plus = texteclean[j].ToString();

													if (plus.EndsWith("+"))
													{
														plus = plus.Trim();
														plus = plus.TrimStart(new char[] {'"'});
														plus = plus.TrimEnd(new char[] {'+'});
														plus = plus.TrimEnd(new char[] {' '});
														plus = plus.TrimEnd(new char[] {'"'});
														zusammen+= plus;
													}
													else if (plus.EndsWith(");"))
													{
														plus = plus.Trim();
														plus = plus.TrimStart(new char[] {'"'});
														zusammen+= plus;
													}
												}
											}

											// ToolTipText_auslesen
											zusammen = ToolTipText_auslesen(zusammen);

											if (zusammen != "" && zusammen != " ")
											{
												#region Control
												// Escape sequences become real control characters
												// here, so text keeps its line breaks while the key
												// built next drops them.
												zusammen = zusammen.Replace(@"\n","\n");
												zusammen = zusammen.Replace(@"\r","\r");
												zusammen = zusammen.Replace(@"\t","\t");
												zusammen = zusammen.Replace(@"\f","\f");
												string text = zusammen;
												zusammen = Sonderzeichen_entfernen(zusammen);

												if (zusammen != "" && zusammen != " ")
												{
													bool key = false;
													for (int j = 0; j<KeyKontrolle.Count; j++)
													{
														if (zusammen == KeyKontrolle[j].ToString())
															key = true;
													}

													// damit die Keys nicht in die Liste kommen die bereits gelesen wurden
													for (int j = 0; j<gelesen.Count; j++)
													{
														if (zusammen == gelesen[j].ToString())
															key = true;
													}
								
													// Falls der Key bereits in KeyKontrolle vorhanden ist, wird er nicht in die Liste aufgenommen
													if (!key)
													{
														Deutsch.Add(text);
														Deutsch.Add(zusammen);
													
														StringKey.Add(zusammen);
														NewSize.Add(TextBreite);
													}
													gelesen.Add(zusammen);
												}
												#endregion
											}
										}
									}
									#endregion

									#region SetToolTip
									// A second pass over the whole readBlock, independent of the
									// ToolTipText pass, for SetToolTip calls joined the same way.
									for (int i = 0; i < readBlock.Count; i++)
									{
										lines = readBlock[i].ToString();

										// Text ist im Format Property = Methodenaufruf ableg. bzw. kann über mehrere Zeilen gehen und auch einen InlineString in Methodenaufruf aufweisen
										if (Regex.IsMatch(lines, ".SetToolTip\\(" ))
										{
											this.TextBreite = "100000"; // Maximaltext	

											ArrayList texteclean = new ArrayList();

											texteclean.Add(lines);

											// Falls eine weitere Zeile angehängt an werden muss
											while ((lines.EndsWith(",") || lines.EndsWith("+")) && lines != null )
											{
												i++;
												lines = readBlock[i].ToString();
											
												texteclean.Add(lines);
											}

											string zusammen = texteclean[0].ToString();

											zusammen = zusammen.TrimEnd(new char[] {'+'});
											zusammen = zusammen.TrimEnd(new char[] {' '});
											zusammen = zusammen.TrimEnd(new char[] {'"'});

											// Dient dazu wenn der Code über mehrere Zeilen geht(im Design mit +)
											if (!zusammen.EndsWith(");") )
											{
												for (int j = 1; j < texteclean.Count; j++)
												{
													string plus = texteclean[j].ToString();

													if (plus.EndsWith("+"))
													{
														plus = plus.Trim();
														plus = plus.TrimStart(new char[] {'"'});
														plus = plus.TrimEnd(new char[] {'+'});
														plus = plus.TrimEnd(new char[] {' '});
														plus = plus.TrimEnd(new char[] {'"'});
														zusammen+= plus;
													}
													else if (plus.EndsWith(");"))
													{
														plus = plus.Trim();
														plus = plus.TrimStart(new char[] {'"'});
														zusammen+= plus;
													}
												}
											}

											// Reduces the joined call to its quoted text, or ""
											// when no string literal argument is found in the
											// expected form.
											zusammen = SetToolTip_auslesen(zusammen);

											if (zusammen != "" && zusammen != " ")
											{
												#region Control
												zusammen = zusammen.Replace(@"\n","\n");
												zusammen = zusammen.Replace(@"\r","\r");
												zusammen = zusammen.Replace(@"\t","\t");
												zusammen = zusammen.Replace(@"\f","\f");
												string text = zusammen;
												zusammen = Sonderzeichen_entfernen(zusammen);

												if (zusammen != "" && zusammen != " ")
												{
													bool key = false;
													for (int j = 0; j<KeyKontrolle.Count; j++)
													{
														if (zusammen == KeyKontrolle[j].ToString())
															key = true;
													}
													// damit die Keys nicht in die Liste kommen die bereits gelesen wurden
													for (int j = 0; j<gelesen.Count; j++)
													{
														if (zusammen == gelesen[j].ToString())
															key = true;
													}
								
													// Falls der Key bereits in KeyKontrolle vorhanden ist, wird er nicht in die Liste aufgenommen
													if (!key)
													{
														Deutsch.Add(text);
														Deutsch.Add(zusammen);
													
														StringKey.Add(zusammen);
														NewSize.Add(TextBreite);
													}
													gelesen.Add(zusammen);
												}
												#endregion
											}
										}
									}
									#endregion

									// Besides returning the width, Size_auslesen sets
									// aktuellerText to the block's Text value, which the GUIText
									// step reads right after.
									TextBreite = Size_auslesen(readBlock, MetaCommentBlock);

									#region GUIText
									// Texts that look like control names, links, paths, numbers or
									// resource lookups come back as "" and are not recorded.
									zeile = Text_filtern(aktuellerText);

									// Soll verhindern dass doppelte Keys in die Datenbank geschrieben werden und auch nicht leere Zeilen und " " z.B.
									bool richtig = false;

									if (zeile != "" && zeile != " " )
									{
										// zeile ist das Ergebnis des Objektes unfiltriert
										#region unformatierter Text
									
										zeile = zeile.Replace(@"\n","\n");
										zeile = zeile.Replace(@"\r","\r");
										zeile = zeile.Replace(@"\t","\t");
										zeile = zeile.Replace(@"\f","\f");

										// The TextBox is only a source for a Graphics object; the
										// width is MeasureString with font1, rounded down to whole
										// pixels.
										TextBox text = new TextBox();
										text.Text = zeile;
						
										Graphics g = text.CreateGraphics();

										int width2 = (int)Math.Floor(g.MeasureString(text.Text, font1).Width);

										// wenn in die Textbox z.B. ein kurzer Text reinefügt wird, dann wird nicht live die Breite geändert
										// daher braucht man die Prüfung und liefert auch sogar die beste
										int wert = Convert.ToInt32(TextBreite);
										// A non-positive width is replaced by the measured width
										// plus one, which also keeps the loop below from stepping
										// by zero. Otherwise the width grows in steps of its start
										// value until it exceeds the text: start "100" and 250
										// pixels give 200, then "300".
										if (wert <= 0)
										{
											TextBreite = (width2 + 1).ToString();
										}

										// Achtung kommt sonst zu einer Endlosschleife
										while (width2 >= Convert.ToInt32(TextBreite))
										{
											int wert2 = Convert.ToInt32(TextBreite);
											wert2 = wert2 + wert;
											TextBreite = wert2.ToString();
										}

										// Freigabe von Variablen
										g.Dispose();
										text.Dispose();
									
										// falls bereits auf der MaskenBreite bzw. MasksenHöhe ein Objekt mit stärkerem Text liegt
										// dieser bleibt dann stehen und wird nicht übersteigen
										if (Zeichenlänge < zeile.Length)
										{
											// Compared in characters, not pixels, against the
											// longest text seen before.
											Zeichenlänge = zeile.Length;
										}
										#endregion
										// Texte welche wenn sie formatiert nicht mehr vorhanden sind, werden nicht beachtet z.B. "/n" oder "//" etc.


										for (int i = 0; i < Deutsch.Count; i++)
										{
											// richtig is set when the display text equals any
											// Deutsch entry, text or key, including entries from
											// earlier calls; such a text is not recorded again.
											if (Deutsch[i].ToString() == zeile)
												richtig = true;
										}

										#region formatierter Text
										// GUIText filtern
										string zeile2 = zeile;
										// zeile2 keeps the display text and zeile becomes the key.
										zeile = this.Sonderzeichen_entfernen(zeile);

										if (zeile != "" && zeile != " " && !richtig)
										{
											bool key = false;
											// damit die Keys nicht in die Liste kommen die bereits gelesen wurden
											for (int i = 0; i<gelesen.Count; i++)
											{
												if (gelesen[i].ToString() == zeile)
													key = true;
											}
											// Keys die bereits früher eingelesen wurden nicht beachten
											for (int i = 0; i < KeyKontrolle.Count; i++)
											{
												if (KeyKontrolle[i].ToString() == zeile)
													key = true;
											}

											if (!key)
											{
												// falls der Text mehrzeilig ist, wird Text viel breiter angezeigt
												if (Regex.IsMatch(zeile2,"\n"))
												{
													// A text with a line break is stored with the large
													// width instead of the measured one.
													TextBreite = "100000";
												}

												Deutsch.Add(zeile2);
												Deutsch.Add(zeile);
												StringKey.Add(zeile);
												NewSize.Add(TextBreite);
											}
										}
										#endregion
									}
									#endregion
								}
							}
							else
							{
								schleife = 0;
							}

							// After a parsed block zeile holds the GUIText key or ""; a non-empty
							// value is recorded so the same key is not taken again from this file.
							if (zeile != "")
							{
								gelesen.Add(zeile);
							}
							#endregion
						}

						if (schleife == 0)
						{
							// DesignEnde stays true, so a later "void InitializeComponent" line
							// only restarts brace counting, not the declaration read.
							DesignAnfang = false;
						}
					}
				}
			}

			// Runs once after the whole file; it changes StringKey and NewSize in place and writes
			// through User.Current.Datenbankverbindung.
			Daten_in_DB_schreiben(StringKey, NewSize, KeyKontrolle);

			// gelesen also holds keys that were skipped because they were in KeyKontrolle.
			return gelesen;
		}
		#endregion

		#region Size_auslesen()
		/// <summary>
		/// Ermittelt die Breite des Controls aus dem Designerblock und liest dessen Text aus.
		/// </summary>
		/// <param name="DesignerBlock">Readblock des kompletten Designers</param>
		/// <param name="GUIObjekte">Deklarationen der Controls der Maske</param>
		/// <returns></returns>
		private string Size_auslesen(ArrayList DesignerBlock, ArrayList GUIObjekte)
		{
			// The returned width belongs to the last Text line of the block, and for each Text
			// line the whole block is searched for a Size line, so the last Size line wins.
			string breite = "";

			// The character before "Text =" must not be a letter, so a "ToolTipText =" line does
			// not count as a Text assignment.
			string muster1 = @"[^a-zA-ZäöüßÄÖÜâÂûÛôÔ]Text =";
			string muster2 = @"[^a-zA-ZäöüßÄÖÜâÂûÛôÔ]Size =";

			int txtname = 0;

			// Textausschneiden
			for (int i = 0; i < DesignerBlock.Count; i++)
			{
				if (Regex.IsMatch( DesignerBlock[i].ToString(), muster1 ))
				{
					string txt = DesignerBlock[i].ToString();

					txtname = i;

					breite = "";

					// Size-Feld finden
					for (int a = 0; a < DesignerBlock.Count; a++)
					{
						if (Regex.IsMatch(DesignerBlock[a].ToString(), muster2 ))
						{
							string vorBreite = "//abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZÜÖÄöäüßûÛâÂôÔ0123456789\t\\.=_ ";
							string nachBreite = ");\t\\)0123456789-/{} ";

							char[] vorBreiteZeichen = vorBreite.ToCharArray(0,vorBreite.Length);
							char[] nachBreiteZeichen = nachBreite.ToCharArray(0,nachBreite.Length);
							char[] satzzeichen = new char[]{'.', ',' ,';', '"' };

							// Example: "this.button1.Size = new System.Drawing.Size(75, 23);"
							// loses everything up to "(" at the start and ");", "23" and a space
							// at the end, leaving "(75,"; the last trims give "75", the first size
							// argument.
							breite = DesignerBlock[a].ToString();

							breite = breite.TrimStart(vorBreiteZeichen);
							breite = breite.TrimEnd(nachBreiteZeichen);
							breite = breite.Trim();
							breite = breite.TrimStart(new char[]{'('} );
							breite = breite.TrimEnd(satzzeichen);
							breite = breite.Trim();
						}
					}


					// Without a Size line the width falls back to a default picked from the
					// control's declaration.
					if (breite == "")
					{
						#region Text
						string nachName = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZÜÖÄöäüâÂûÛôÔß0123456789-_\t\\.:;,!?<>(){}[]'\"*+ ";
						char[] nachNameZeichen = nachName.ToCharArray(0,nachName.Length);

						// Example: "this.button1.Text = "OK";" is cut back to the equals sign,
						// then loses it, the word Text and the dot, leaving "this.button1".
						txt = txt.TrimEnd(nachNameZeichen);
					
						txt = txt.TrimEnd(new char[]{'='});
						txt = txt.Trim();
						char[] textZuweisungZeichen = new char[] {'t','x','e','T',' ','='};
						txt = txt.TrimEnd(textZuweisungZeichen);
						txt = txt.Trim();
						txt = txt.TrimEnd(new char[]{'.'});
						txt = txt.Trim();
						#endregion

						#region ControlZuteilung

						bool init = false;
						for (int k = 0; k < GUIObjekte.Count; k++)
						{
							init = false;
							try
							{
								// txt is used as a regex pattern against each declaration line; a
								// pattern that fails to parse is logged through Trace and counts
								// as no match.
								init = Regex.IsMatch(GUIObjekte[k].ToString(), txt);
							}
							catch(Exception ex)
							{
								Trace.WriteLine(ex.Message);
								init = false;
							}

							if (init == true)
							{
								ArrayList Controls = new ArrayList();

								Controls.Add("Button");
								Controls.Add("Label");
								Controls.Add("Textbox");
								Controls.Add("TabPage");
								Controls.Add("Panel");
								Controls.Add("MenuItem");
								Controls.Add("DataGridTextBoxColumn");

								for (int j = 0; j < Controls.Count; j++)
								{
	
									// Names are matched as case-sensitive substrings; continue
									// inside the switch moves on to the next name, so when several
									// match, the one furthest down the list sets the width.
									if (Regex.IsMatch(GUIObjekte[k].ToString(), Controls[j].ToString() ))
									{
										switch (Controls[j].ToString())
										{
											case "Button" : breite = "75"; continue;
											case "Label" : breite = "100"; continue;
											case "Textbox" : breite = "100"; continue;
											case "TabPage" : breite = "200"; continue;
											case "Panel" : breite = "200"; continue;
											case "MenuItem" : breite = "200"; continue;
											case "DataGridTextBoxColumn" : breite = "250"; continue;
										}
									}
									else if (txt == "this")
									{
										// For txt "this", 300 is set whenever a listed name does
										// not match the line.
										breite = "300";
									}
								}
							}
						}
						#endregion

						#region KeinText_siehe_oben
						
						// Still empty, for example when no declaration line matched: 100.
						if (breite == "")
						{
							breite = "100";
						}
						#endregion
					}
				}
			}

			// überprüfen ob es einen Text im Designer gibt.
			txtname = -1;
			// Finds the last Text line; a block without one clears aktuellerText so a previous
			// block's text is not reused.
			for (int i = 0; i < DesignerBlock.Count; i++)
			{
				if (Regex.IsMatch( DesignerBlock[i].ToString(), @"[^a-zA-ZäöüßÄÖÜâÂûÛôÔ]Text =" ))
				{
					txtname = i;
				}
			}

			if (txtname >= 0)
			{
				this.aktuellerText = this.Text_auslesen(DesignerBlock, txtname);
			}
			else
			{
				this.aktuellerText = "";
			}
			
			return breite;
		}
		#endregion

		#region Text_auslesen()
		/// <summary>
		/// Für die Übergabe des Designer Text Blocks, führt dieses Methode alle möglichen Schleifen zum Auslesen des Textes aus.
		/// </summary>
		/// <param name="DesignerBlock"></param>
		/// <param name="TextMarker"></param>
		/// <returns></returns>
		private string Text_auslesen(ArrayList DesignerBlock, int TextMarker)
		{
			string pattern = @"[^a-zA-ZäöüßÄÖÜâÂûÛôÔ]Text =";

			// TextMarker indexes the Text assignment; continuation lines are read from the entries
			// after it.
			string text = DesignerBlock[TextMarker].ToString();

			// ist variabel
			string zeile = "";

			// randZeichen has neither the equals sign nor the double quote, so the start trim
			// stops at the assignment: "this.label1.Text = "Name";" becomes "= "Name";".
			string rand = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZÜÖÄöäüâÂûÛôÔß0123456789.-_\n@\r\t+-\\;,()[]<> ";

			text.Trim();

			char[] randZeichen = rand.ToCharArray(0,rand.Length);

			char[] anfangZeichen = new char[] {' ','\\',';','"','\'','=','@','|','+'};
			char[] endeZeichen = new char[] {' ','"','\\',';','\"','\'','=','@','|','+', '\n', '\r', '\t'};
			char[] folgezeileAnfangZeichen = new char[] {'\\', '"', '\'', '|', '\t', '+'};

			bool weitereZeile = false;

			if (Regex.IsMatch(text, pattern))
			{
				if (text.Length > 0)
				{
					#region VereinzelterText
					// gilt nur für einzelne Texte
					text = text.TrimStart(randZeichen);

					// A verbatim string may span lines: its first line and every following line up
					// to one ending in ';' are joined, each followed by Environment.NewLine.
					if (text.StartsWith("= @") || text.StartsWith("=@"))
					{
						text = text.TrimStart(anfangZeichen);
						text = text.TrimEnd(endeZeichen);

						text = text.TrimEnd(new char[] {'"'});
						text += System.Environment.NewLine;

						bool nochEinmal = true;

						while (nochEinmal)
						{

							int count = DesignerBlock.Count;
					
							if (count < TextMarker)
							{
								TextMarker = count;
							}
							else
							{
								TextMarker++;
							}

							zeile = DesignerBlock[TextMarker].ToString();

							if (zeile.EndsWith(";") || zeile.EndsWith(" ;"))
								nochEinmal = false;

							zeile = zeile.TrimStart(folgezeileAnfangZeichen);
							zeile = zeile.TrimEnd(endeZeichen);

							zeile = zeile.TrimEnd(new char[] {'"'});
							zeile += System.Environment.NewLine;

							text += zeile;
						}
						#endregion

					}
					else
					{
						// Regular string: from "= "Name";" the start trim leaves "Name";", the end
						// trim removes the semicolon and the quote trim gives "Name".
						text = text.TrimStart(anfangZeichen);

						#region MehrzeiligerText
						text.Trim();

						// A trailing plus or comma means the string goes on; each further line is
						// trimmed the same way and appended without separator until one does not
						// end in plus or comma.
						if (text.EndsWith("+") || text.EndsWith(" +") || text.EndsWith(",") || text.EndsWith(" ,"))
						{
							weitereZeile = true;
						}

						text = text.TrimEnd(randZeichen);
						text = text.TrimEnd(new char[] {'"'});

						while (weitereZeile)
						{
							weitereZeile = false;

							int count = DesignerBlock.Count;
					
							if (count < TextMarker)
							{
								TextMarker = count;
							}
							else
							{
								TextMarker++;
							}
					
							zeile = DesignerBlock[TextMarker].ToString();

							zeile = zeile.TrimStart(randZeichen);
							zeile = zeile.TrimStart(anfangZeichen);
						

							if (zeile.EndsWith("+") || zeile.EndsWith(" +")|| zeile.EndsWith(",") || zeile.EndsWith(" ,"))
							{
								weitereZeile = true;
							}

							zeile = zeile.TrimEnd(randZeichen);

							zeile = zeile.TrimEnd(new char[] {'"'});
							text += zeile;
						}
					}
				
					#endregion

					#region Umlauteignorieren
					// Escape sequences from the source text become the characters they stand for.
					text = text.Replace(@"\n","\n");
					text = text.Replace(@"\r","\r");
					text = text.Replace("\\\"","\"");
					text = text.Replace("\\\'","'");
					#endregion
				}
			}
			else
			{
				// Text löschen damit er nicht wiederverwendet wird.
				text = "";
			}

			return text;
		}
		#endregion

		#region Text_filtern()
		/// <summary>
		/// In dieser Methode wird der Text darauf hin geprüft ob es sich um Beschriftungstexte der Oberfläche handelt
		/// und nicht um Benutzereingaben etc.
		/// </summary>
		/// <param name="Text"></param>
		/// <returns></returns>
		private string Text_filtern(string Text)
		{
			#region Varibalendeklaration
			// fehler collects every rejection; the checks do not stop early, and any hit makes the
			// method return "".
			bool fehler = false;
		
			string streext  = Text;

			string streext1 = Text;
			#endregion

			#region Filter1
			// At least one letter is needed, counting the listed umlauts and accented letters.
			if (!Regex.IsMatch(streext, "[a-zA-ZäöüßÄÖÜâÂûÛôÔ]"))
			{
				fehler = true;
			}

			if (streext.Length < 2)
			{
				fehler = true;
			}

			if (Regex.IsMatch(streext, "[0123456789]") && !Regex.IsMatch(streext, "[a-zA-ZäöüßÄÖÜâÂûÛôÔ]"))
			{
				fehler = true;
			}

			string präfix = "[";

			if (streext.Length > präfix.Length)
			{
				// A four-character text starting with "[" is rejected, as is any text longer than
				// one character starting with "<".
				if (streext.Substring(0,präfix.Length) == "[")
				{
					if (streext.Length == 4)
					{
						fehler = true;
					}
				}
				else if (streext.Substring(0,präfix.Length) == "<")
				{
					fehler = true;
				}
			}

			if (streext.StartsWith("//"))
			{
				fehler = true;
			}

			präfix = "resources.GetString";

			if (streext.Length > präfix.Length && streext.Substring(0,präfix.Length).ToString()== präfix)
			{
				fehler = true;
			}

			if (streext == "")
			{
				fehler = true;
			}
			präfix = "www.";

			if (streext.Length > präfix.Length && streext.Substring(0,präfix.Length) == präfix)
			{
				fehler = true;
			}


			präfix = "http:";
			if (streext.Length > präfix.Length && streext.Substring(0,präfix.Length) == präfix)
			{
				fehler = true;
			}

			// The verbatim literal holds two backslashes, so this prefix is "C:" followed by two
			// backslash characters.
			präfix = @"C:\\";
			if (streext.Length > präfix.Length && streext.Substring(0,präfix.Length) == präfix)
			{
				fehler = true;
			}
			#endregion

			#region Filter2
			if (!fehler)
			{
				// Only letters are kept and lower-cased, so texts such as "button1" or "Label 2"
				// reduce to a control type name and are rejected.
				streext1 = Regex.Replace(streext1, "[^a-zA-ZäöüßÄÖÜâÂûÛôÔ]","");
				streext1 = streext1.ToLower();

				switch (streext1)
				{
					case "label" : fehler = true; break;
					case "tabpage" : fehler = true; break;
					case "button" : fehler = true; break;
					case "groupbox" : fehler = true; break;
					case "combobox" : fehler = true; break;
					case "richtextbox" : fehler = true; break;
					case "textbox" : fehler = true; break;
					case "editablecombobox" : fehler = true; break;
					case "zephirbutton" : fehler = true; break;
					case "zephircombobox" : fehler = true; break;
					case "zephirrichtextbox" : fehler = true; break;
					case "zephirtextbox" : fehler = true; break;
					case "integertextbox" : fehler = true; break;
				}
			}
			#endregion

			#region Filter_Sonderzeichen
			if (streext.Length > 0 && !fehler)
			{
				#region Mindest2Buchstaben
				// At least two letters are required; setting i to the length ends the loop once
				// two are counted.
				string deutsch = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZÜÖÄöäüâÂûÛôÔß";

				int laenge = deutsch.Length;
				char[] buchst = deutsch.ToCharArray(0,deutsch.Length);

				char[] buchstab = streext.ToCharArray();
				int a = 0;

				for (int i = 0; i < buchstab.Length; i++)
				{
					if (Regex.IsMatch(buchstab[i].ToString(), "[a-zA-ZÜÖÄöäüâÂûÛôÔß]"))
					{
						a++;
					}

					if (a >= 2)
					{
						i = buchstab.Length;
					}
				}

				if (a < 2)
				{
					fehler = true;
				}
				#endregion
			}
			#endregion

			// The method returns either its input unchanged or "".
			if (fehler)
			{
				Text = "";
			}

			return Text;
		}
		#endregion

		#region Sonderzeichen_entfernen()
		/// <summary>
		/// Text wird bereinigt. Keine Leerzeichen. Keine Sonderzeichen.
		/// </summary>
		/// <param name="Text"></param>
		/// <returns></returns>
		private string Sonderzeichen_entfernen(string Text)
		{
			// streext z.B. ändert sich nie. temp ändert sich während der for-schleife
			string streext = Text;
			// Splitting on single spaces means two spaces in a row give an empty word that adds
			// nothing.
			string[] wort = streext.Split(new char[]{' '});
			Text = "";

			string temp = "";
			int zahl = 0;

			foreach (string gruppe in wort)
			{
				temp = gruppe;
				// Alles ewas putzen
				temp = temp.ToLower();
				// Each word is lower-cased, title-cased with the current culture and stripped to
				// letters, digits and '&'. Example: "Daten speichern!" gives "daten" and
				// "Speichern", joined to "datenSpeichern".
				temp = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(temp);

				temp = Regex.Replace(temp, "[^a-zA-ZäöüßÄÖÜâÂûÛôÔ0123456789&]", "");

				// zahl counts words, empty ones included: text starting with a space has an empty
				// first word, so the next word keeps its capital letter.
				if (zahl == 0)
				{
					temp = temp.ToLower();
				}

				temp = temp.Trim();

				Text = Text + temp;
				zahl++;
			}

			return Text;
		}
		#endregion

		#region GUI_Messageboradtext auslesen
	
		/// <summary>
		/// Liest den Text eines MessageBox.Show-Aufrufs aus.
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		private string Exeption_MsgBox_auslesen(string text)
		{
			// RICHTLINIEN im Zweifel auch vertikale Messageboxen falsch übernehmen
			if (Regex.IsMatch(text, "//") == false)
			{
				// Any "//" in the statement, also inside a string, makes the result "".
				text = text.Trim();
			
				// rand holds many characters but no double quote, so trimming with it stops at the
				// first and last quote of the statement.
				string rand = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZß0123456789.(){}üöäÖÄÜßóúáÁÚÓ<>[]\n\r\t\f\\'_,:+-;&!?§$%\\=||@ ";
			
				char[] randZeichen = new char[rand.Length];
				randZeichen = rand.ToCharArray();
		
				#region MessageBox
				string MsgBox = @"MessageBox.Show";
				if (Regex.IsMatch( text, MsgBox ))
				{
					// vorAufruf is the matched prefix up to and including "MessageBox.Show(",
					// removed wherever it occurs; without a match the first 15 characters, the
					// length of "MessageBox.Show", are cut off.
					string vorAufruf = Regex.Match(text, "[a-zA-ZßüöäÜÖÄóúáÓÚÁ0-9()\\+-_&\\<\\>\\[\\]\\*\\{\\}!|'#\"\n\f\t\r\\ =!?/]+(?:MessageBox.Show\\()").ToString();

					if (vorAufruf == "")
					{
						text = text.Remove(0,MsgBox.Length);
					}
					else
					{						
						text = text.Replace (vorAufruf,"");
					}
				}
				#endregion

				#region Filter2
				// Without a double quote there is no literal to take and the result is "".
				if (Regex.IsMatch( text, "\"" ))
				{
					text = text.TrimStart(randZeichen);	
					text = text.TrimStart(new char[] {'"'});

					text = text.TrimEnd(randZeichen);
					text = text.TrimEnd(new char[] {'"'});

					text = text.TrimStart(' ');
				}
				else
				{
					text = "";
				}
				#endregion
			}
			else
			{
				text = "";
			}

			#region Sicherheit

			if (text.Length <= 2)
			{
				text = "";
			}
			// Sicherheit
			if (text == "$this.Error" || text.EndsWith("*/"))
			{
				text  = "";
			}
			#endregion

			return text;
		}
		#endregion

		#region SetToolTip_auslesen()
		/// <summary>
		/// Liest den Text eines SetToolTip-Aufrufs der GUI aus.
		/// </summary>
		/// <param name="text">Übergebender Text des Designers</param>
		/// <returns></returns>
		private string SetToolTip_auslesen(string text)
		{
			// RICHTLINIEN im Zweifel auch vertikale Messageboxen falsch übernehmen
			if (Regex.IsMatch(text, "//") == false)
			{
				// org keeps the trimmed statement for the pattern checks below, which test it
				// rather than the shortened text.
				text = text.Trim();
			
				string org = text;
			
				string rand = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZß0123456789.(){}üöäÖÄÜßóúáÁÚÓ<>[]\n\r\t\f\\'_,:+-;&!?§$%\\=||@ ";
			
				char[] randZeichen = new char[rand.Length];
				randZeichen = rand.ToCharArray();
		
				#region SetToolTip
				string SetToolTip = ".SetToolTip";
				if (Regex.IsMatch( text, SetToolTip ))
				{
					// Same prefix removal as for MessageBox.Show; without a match the first 11
					// characters, the length of ".SetToolTip", are removed.
					string vorAufruf = Regex.Match(text, "[a-zA-ZßüöäÜÖÄóúáÓÚÁ0-9()\\+-_&\\<\\>\\[\\]\\*\\{\\}!|'#\"\n\f\t\r\\ =!?/]+(?:.SetToolTip\\()").ToString();

					if (vorAufruf == "")
					{
						text = text.Remove(0,SetToolTip.Length);
					}
					else
					{						
						text = text.Replace (vorAufruf,"");
					}
				}
				#endregion

				#region Filter2
				// The text is kept when the statement has a SetToolTip call directly followed by a
				// quote, a comma followed by spaces and a quote, or a Translate call followed by a
				// quote; '.' in these patterns matches any character.
				if (Regex.IsMatch( org, @"(.SetToolTip)+(\("")" ) || Regex.IsMatch(org, @"((,)+([ ]*)+(""))")
					|| Regex.IsMatch(org, @"(Fenvito.Globalization.Sprachtools.Translate)+(\("")"))
				{
					// randZeichen holds no double quote, so these trims drop everything before the first
					// quote and after the last one. For example,
					// "this.toolTip1.SetToolTip(this.button1, \"Speichern\");" gives "Speichern".
					text = text.TrimStart(randZeichen);	
					text = text.TrimStart(new char[] {'"'});

					text = text.TrimEnd(randZeichen);
					text = text.TrimEnd(new char[] {'"'});

					text = text.TrimStart(' ');
				}
				else
				{
					text = "";
				}
				#endregion
			}
			else
			{
				text = "";
			}

			#region Sicherheit

			// Texts shorter than two characters become "", so two-character texts stay, unlike in
			// the MessageBox and Translate readers.
			if (text.Length < 2)
			{
				text = "";
			}

			#endregion

			return text;
		}
		#endregion

		#region ToolTipText_auslesen()
		/// <summary>
		/// Liest den entsprechenden ToolTipText der GUI aus.
		/// </summary>
		/// <param name="text">Übergebender Text des Designers</param>
		/// <returns></returns>
		private string ToolTipText_auslesen(string text)
		{
			// RICHTLINIEN im Zweifel auch vertikale Messageboxen falsch übernehmen
			if (Regex.IsMatch(text, "//") == false)
			{
				text = text.Trim();
			
				string org = text;

				string rand = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZß0123456789.(){}üöäÖÄÜßóúáÁÚÓ<>[]\n\r\t\f\\'_,:+-;&!?§$%\\=||@ ";
			
				char[] randZeichen = new char[rand.Length];
				randZeichen = rand.ToCharArray();

				#region ToolTipText
				string ToolTipText = ".ToolTipText";
				if (Regex.IsMatch( text, ToolTipText ))
				{
					// This pattern looks for a SetToolTip call; on a plain assignment it finds
					// nothing and the first 12 characters, the length of ".ToolTipText", are
					// removed instead, leaving the quote trims below to do the extraction.
					string vorAufruf = Regex.Match(text, "[a-zA-ZßüöäÜÖÄóúáÓÚÁ0-9()\\+-_&\\<\\>\\[\\]\\*\\{\\}!|'#\"\n\f\t\r\\ =!?/]+(?:.SetToolTip\\()").ToString();

					if (vorAufruf == "")
					{
						text = text.Remove(0,ToolTipText.Length);
					}
					else
					{						
						text = text.Replace (vorAufruf,"");
					}
				}
				#endregion

				#region Filter2
				// Accepts the ToolTipText assignment form the caller filters on, a comma followed
				// by a quote, or a Translate call with a quoted argument.
				if (Regex.IsMatch( org, @".ToolTipText[ *](||[+*])+=" ) 
					|| Regex.IsMatch(org, @"((,)+([ ]*)+(""))") || Regex.IsMatch(org, @"(Fenvito.Globalization.Sprachtools.Translate)+(\("")"))
				{
					text = text.TrimStart(randZeichen);	
					text = text.TrimStart(new char[] {'"'});

					text = text.TrimEnd(randZeichen);
					text = text.TrimEnd(new char[] {'"'});

					text = text.TrimStart(' ');
				}
				else
				{
					text = "";
				}
				#endregion
			}
			else
			{
				text = "";
			}

			#region Sicherheit

			if (text.Length < 2)
			{
				text = "";
			}

			#endregion

			return text;
		}
		#endregion

		#region CodeText_auslesen()
		/// <summary>
		/// Es wird nach dem Textattribut im Mask gesucht!
		/// </summary>
		/// <param name="text">Übergebender Text des Designers</param>
		/// <returns></returns>
		private string CodeText_auslesen(string text)
		{
			// RICHTLINIEN im Zweifel auch vertikale Messageboxen falsch übernehmen
			if (Regex.IsMatch(text, "//") == false)
			{
				text = text.Trim();

				string org = text;

				string rand = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZß0123456789.(){}üöäÖÄÜßóúáÁÚÓ<>[]\n\r\t\f\'_,:+-;&!?§$%\\=||@ ";
				// randMitAnführung includes the double quote but not the dot, so the first start
				// trim also removes quotes and stops at a dot.
				string randMitAnführung = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZß0123456789\"(){}üöäÖÄÜßóúáÁÚÓ<>[]\n\r\t\f\'_,:+-;&!?§$%\\=||@ ";
			
				char[] randZeichen = new char[rand.Length];
				char[] randMitAnführungZeichen = new char[randMitAnführung.Length];
				randZeichen = rand.ToCharArray();
				randMitAnführungZeichen = randMitAnführung.ToCharArray();


				#region Text
				string textEigenschaft = ".Text";

				// Removes the prefix up to ".Text(" when present, otherwise the first five
				// characters, the length of ".Text".
				if (Regex.IsMatch( text, textEigenschaft ))
				{
					string vorAufruf = Regex.Match(text, "[a-zA-ZßüöäÜÖÄóúáÓÚÁ0-9()\\+-_&\\<\\>\\[\\]\\*\\{\\}!|'#\"\n\f\t\r\\ =!?/]+(?:.Text\\()").ToString();

					if (vorAufruf == "")
					{
						text = text.Remove(0,textEigenschaft.Length);
					}
					else
					{						
						text = text.Replace (vorAufruf,"");
					}
				}
				#endregion

				#region Filter2
				// Only statements with a Translate call pass; they also need a ".Text ="
				// assignment or a comma before a quote, and a quoted run of word characters,
				// spaces and a few punctuation signs.
				if (Regex.IsMatch( org, @"Fenvito\.Globalization\.Sprachtools\.Translate", RegexOptions.IgnorePatternWhitespace ))
				{
					if (Regex.IsMatch( org, ".Text([ ]*)=" ) || Regex.IsMatch(org, @"((,)+([ ]*)+(""))"))
					{
						if (Regex.IsMatch( text, "\"([\\s\\w .öäüÖÄÜßóúáÁÚÓ\\(\\)\\[\\]:-]*)\"", RegexOptions.IgnorePatternWhitespace ))
						{
							// doppelte Keys in einer Zeile überlesen z.B. prog.Key1.Key2
							if (!Regex.IsMatch( text, @"([\s\w\d -*/\+\(\)\{\}]*)\.([\s\w\d -*/\+\(\)\{\}]*)\""([\s\w\d -*/\+\(\)\{\}]*)\""(\)*)(;*)(,*)", RegexOptions.IgnorePatternWhitespace ))
							{
								// Otherwise the Translate name is removed and the trims reduce the
								// statement to its quoted text.
								text = text.Replace("Fenvito.Globalization.Sprachtools.Translate", "");

								text = text.TrimStart(randMitAnführungZeichen);
								text = text.TrimStart(randZeichen);	
								text = text.TrimStart(new char[] {'"'});

								text = text.TrimEnd(randZeichen);
								text = text.TrimEnd(new char[] {'"'});

								text = text.TrimStart(' ');
							}
							else
							{
								text = "";
							}
						}
						else
						{
							text = "";
						}
					}
					else
					{
						text = "";
					}
				}
				else
				{
					text = "";
				}
				#endregion
			}
			else
			{
				text = "";
			}

			#region Sicherheit

			if (text.Length < 2)
			{
				text = "";
			}

			// mehrzeilige Definitonen oder Berechnungen ausklammern
			if ((text != "" && text != " "))
			{
				// A remaining text must also pass Text_filtern, so names, links and paths come
				// back as "".
				text = Text_filtern(text);
			}

			#endregion

			return text;
		}
		#endregion

		#region Daten_in_DB_schreiben()
		/// <summary>
		/// NewKey and NewSize are parallel lists changed in place: widths are raised above the
		/// measured key width, keys found in KeyKontrolle update a stored MaxPixelBreite and leave
		/// the lists, keys without letters or failing the length rule are removed, and each key
		/// left is inserted.
		/// </summary>
		private void Daten_in_DB_schreiben(ArrayList NewKey, ArrayList NewSize, ArrayList KeyKontrolle)
		{
			// Es wird nur ein Key + Breite eingefügt. Hier die Kontrolle Code - Datenbank!
			for (int i = 0; i < NewKey.Count; i++)
			{
				string newlb = NewKey[i].ToString();
				string alphabet = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZÜÖÄöäüâÂûÛôÔß";

				char[] alph = new char[alphabet.Length];
				alph = alphabet.ToCharArray(0, alphabet.Length);

				int letztezahl = newlb.Length - 1;

				if (letztezahl < 1) letztezahl = 1;

				// Index of the first letter, or -1 when the key has none; that decides below
				// whether the entry is dropped.
				int zahl = newlb.IndexOfAny(alph);

				// filtern des Strings
				string size2 = NewSize[i].ToString();

				TextBox text = new TextBox();
				text.Text = NewKey[i].ToString();

				Graphics g = text.CreateGraphics();

				// font1 here is the instance field, set from Quellcode_Auslesen's parameter. What is
				// measured is the key, not the display text.
				int width2 = (int)Math.Floor(g.MeasureString(text.Text, font1).Width);

				// wenn in die Textbox z.B. ein kurzer Text reinefügt wird, dann wird nicht live die Breite geändert
				// daher braucht man die Prüfung und liefert auch sogar die beste
				int wert = Convert.ToInt32(size2);

				// Achtung kommt sonst zu einer Endlosschleife
				while (Convert.ToInt32(size2) <= width2)
				{
					// Same widening as in Quellcode_Auslesen: the width grows by its start value
					// until it is larger than the measured width of the key.
					int wert2 = Convert.ToInt32(size2);
					wert2 = wert2 + wert;
					size2 = Convert.ToString(wert2);
				}

				g.Dispose();
				text.Dispose();
			
				if (Convert.ToInt32(NewSize[i].ToString()) < Convert.ToInt32(size2))
				{
					NewSize[i] = size2;
				}
				// filtern ende

				for (int j = 0; j < KeyKontrolle.Count; j++)
				{
					if (NewKey.Count > 0)
					{
						if (i < NewKey.Count)
						{
							if (NewKey[i].ToString() == KeyKontrolle[j].ToString())
							{
								// For a key listed in KeyKontrolle the stored MaxPixelBreite is
								// read; the key is placed between double quotes in the condition
								// text.
								DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("Select MaxPixelBreite From StringKey Where aKey = \"" + NewKey[i].ToString()  + "\"");
								while (reader.Read())
								{
									int oldsize = ((DataRecordEx)reader).GetInt32("MaxPixelBreite");
									// The stored width is overwritten only when the new one is
									// smaller, so the table keeps the smaller of the two.
									if (Convert.ToInt32(NewSize[i]) < oldsize)
									{
										Parameter para1 = new Parameter("MaxPixelBreite", NewSize[i].ToString());

										User.Current.Datenbankverbindung.UpdateValues("StringKey", "aKey = \"" + NewKey[i].ToString() + "\"", para1);
									}
								}
								// Removed from both lists so the key is not inserted again below.
								NewKey.RemoveAt(i);
								NewSize.RemoveAt(i);
							}
						}
					}
				}

				// Kontrolle ob der Key den es schon gibt den noch einmal hinzufügen soll.
				if (zahl <= -1)
				{
					// A key without any letter is removed and i steps back so the entry that moved
					// into its place is checked next.
					NewKey.RemoveAt(i);
					NewSize.RemoveAt(i);
					i--;
				}
				else if (NewKey.Count > 0 && NewSize.Count > 0)
				{
					// Entries from index 1 on that are shorter than two characters, empty or equal
					// to "MessageBox.Show" are removed.
					if (i < NewKey.Count && i > 0)
					{
						if (newlb.Length < 2 || NewKey[i].ToString() == "" || NewKey[i].ToString() == "MessageBox.Show")
						{
							NewKey.RemoveAt(i);
							NewSize.RemoveAt(i);
						}
					}
				}
			}

			// Every entry left becomes a new StringKey row with its width as integer and Version
			// 1.
			for (int i = 0; i < NewKey.Count; i++)
			{
				Parameter[] para = new Parameter[3];
				para[0] = new Parameter("aKey", NewKey[i].ToString());
				para[1] = new Parameter("MaxPixelBreite", Convert.ToInt32(NewSize[i]));
				para[2] = new Parameter("Version", 1);

				User.Current.Datenbankverbindung.InsertValues("StringKey", para);
			}
		}
		#endregion

		/// <summary>
		/// Returns the quoted texts of one source line, one per argument; an argument joined with
		/// '+' adds nothing, and a text of two characters or fewer is added as "".
		/// </summary>
		private ArrayList Translate_auslesen(string text)
		{
			ArrayList ret = new ArrayList();

			// RICHTLINIEN im Zweifel auch vertikale Messageboxen falsch übernehmen
			if (Regex.IsMatch(text, "//") == false)
			{
				text = text.Trim();
			
				// This rand also holds '*' and '/', but like the others no double quote, so trims
				// stop at quotes.
				string rand = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZß0123456789.(){}üöäÖÄÜßóúáÁÚÓ<>[]\n\r\t\f\\'_,:+-;*/&!?§$%\\=||@ ";
			
				char[] randZeichen = new char[rand.Length];
				randZeichen = rand.ToCharArray();
		
				#region MessageBox
				string MsgBox = @"MessageBox.Show";
				if (Regex.IsMatch( text, MsgBox ))
				{
					string vorAufruf = Regex.Match(text, "[a-zA-ZßüöäÜÖÄóúáÓÚÁ0-9()\\+-_&\\<\\>\\[\\]\\*\\{\\}!|'#\"\n\f\t\r\\ =!?/]+(?:MessageBox.Show\\()").ToString();

					if (vorAufruf == "")
					{
						text = text.Remove(0,MsgBox.Length);
					}
					else
					{						
						text = text.Replace (vorAufruf,"");
					}
				}
				#endregion

				#region Filter2
				if (Regex.IsMatch( text, "\"" ))
				{
					// Everything before the first double quote is dropped, then Extract splits the
					// rest into arguments at commas.
					text = text.TrimStart(randZeichen);	
					foreach (string s in Extract(text))
					{
						text = s.ToString();

						if (Regex.IsMatch(text, "\""))
						{
							// ExtractPlus splits at '+' joins outside the quoted parts; more than
							// one part means a concatenated expression, which is not taken as a
							// text.
							string[] ar_GenericTexts = ExtractPlus(text);

							if (ar_GenericTexts.Length > 1)
							{
								text = "";
							}
							else if (Regex.IsMatch(text, "\""))
							{

								// Trims the argument to the inside of its quotes: for "Speichern"
								// with its quotes, the end trims find nothing to remove and the
								// quote trims leave Speichern.
								text = text.TrimEnd(randZeichen);
								text = text.TrimStart(new char[] {'"'});

								text = text.TrimEnd(randZeichen);
								text = text.TrimEnd(new char[] {'"'});

								text = text.TrimStart(' ');

								#region Sicherheit

								if (text.Length <= 2)
								{
									text = "";
								}
								// Sicherheit
								if (text == "$this.Error" || text.EndsWith("*/"))
								{
									text  = "";
								}
								#endregion
								ret.Add(text);
							}
						}
					}
				}
				else
				{
					text = "";
				}
				#endregion
			}
		else
		{
			text = "";
		}

			#region Sicherheit

		if (text.Length <= 2)
		{
			text = "";
		}
			// Sicherheit
		if (text == "$this.Error" || text.EndsWith("*/"))
		{
			text  = "";
		}
			#endregion

		return ret;
		}

		/// <summary>
		/// Splits at commas outside double quotes and outside an opened parenthesis, keeping quotes
		/// and other characters in the pieces. Example: "Speichern", "Titel"); in quotes-and-all
		/// form gives the piece with "Speichern" and the piece starting with a space before
		/// "Titel".
		/// </summary>
		public static string[] Extract(string text)
		{
			ArrayList strings = new ArrayList();
			bool quotes = false, bracket = false, bracket2 = false;
			string true_value = "";

			for (int i = 0; i < text.Length; i++)
			{
				// The flags are toggled, not counted: each double quote flips quotes, each '('
				// flips bracket and each ')' flips bracket2, so a second '(' turns bracket off
				// again.
				quotes ^= (text[i] == '"');
				bracket ^= (text[i] == '(');
				bracket2 ^= (text[i] == ')');

				// Inside quotes every character except a comma is kept.
				if (quotes && text[i] != ',')
				{
					true_value += text[i];
				}
				else if (bracket && !bracket2)
				{
					true_value += text[i];
				}
					// break wenn eine Prozentangabe unterbricht
				else if (quotes == false && true_value.Length > 0)
				{
					if (quotes == false && text[i] != ',')
					{
						true_value += text[i];
					}
					else
					{
						// Outside quotes, a comma after collected text ends the current piece.
						strings.Add(true_value);
						true_value = "";
					}
				}
				else if (true_value.Length <= 0 && text[i] != ',')
				{
					// With nothing collected yet, any non-comma character starts the next piece,
					// including a space after a separating comma.
					true_value += text[i];
				}
			}
			// The last piece is added even when empty, so at least one element is returned.
			strings.Add(true_value);

			return (string[])strings.ToArray(typeof(string));
		}

		/// <summary>
		/// Splits an expression at '+' signs outside double quotes and strips trailing plus signs
		/// from the parts; Translate_auslesen uses only the count. Example: "Datei " + name gives
		/// two parts, a single literal gives one.
		/// </summary>
		public static string[] ExtractPlus(string text)
		{
			ArrayList strings = new ArrayList();
			bool quotes = false, quote = false, bracket = false, bracket2 = false;
			string true_value = "";

			// Net count of '(' minus ')'; while it is not zero, a '+' outside quotes is judged by
			// the bracket toggles below instead of splitting at once.
			int brackets = 0;

			string lookback = "";

			for (int i = 0; i < text.Length; i++)
			{
				if (lookback.EndsWith("\\\"") && lookback.EndsWith("\"\\\\\"") == false)
				{
					if (quotes)
					{
						quotes = false;
					}
					else if (quotes == false)
					{
						quotes = true;
					}
				}
				else
				{
					// quotes flips on each double quote; the single-quote and bracket flags below
					// flip the same way.
					quotes ^= (text[i] == '"');
				}
				quote ^= (text[i] == '\'');
				bracket ^= (text[i] == '(');
				bracket2 ^= (text[i] == ')');

				if (text[i] == '(')
				{
					brackets++;
				}

				if (text[i] == ')')
				{
					brackets--;
				}

				// dirty idea to hack the countType at the end of a string.
				if (lookback.StartsWith("\"\\\"") || lookback.StartsWith(" \"\\\"") || lookback.StartsWith(" \"\\\" ") ||
					lookback.StartsWith("\"\\\" "))
				{
					if (text[i] == '+')
					{
						true_value = true_value.TrimEnd(new char[] {'+'});
						strings.Add(true_value);
						true_value = "";
						brackets = 0;
						quotes = false;
					}
				}
				// Inside quotes every character except '+' is collected.
				if (quotes && text[i] != '+')
				{
					true_value += text[i];
				}
				else
				{
					if (lookback.EndsWith("\\\"\"") || lookback.EndsWith("\\\"\" "))
					{
						if (text[i] == '+')
						{
							true_value = true_value.TrimEnd(new char[] {'+'});
							strings.Add(true_value);
							true_value = "";
							brackets = 0;
							quotes = false;
							continue;
						}
					}
					if (bracket && !bracket2 && text[i] == '+')
					{
						true_value += text[i];
					}
				}
				// break wenn eine Prozentangabe unterbricht
				if (quotes == false && true_value.Length > 0)
				{
					// Outside quotes with text collected, characters other than '+' are appended
					// to the current part.
					if (quotes == false && text[i] != '+')
					{
						true_value += text[i];
					}
					else if (brackets != 0)
					{
						// With parentheses open, a '+' is kept only while bracket is off and
						// bracket2 is on; otherwise it closes the part and resets the count.
						if (quotes == false && text[i] == '+')
						{
							if (!bracket && bracket2 != false)
							{
								true_value += text[i];
							}
							else
							{
								true_value = true_value.TrimEnd(new char[] {'+'});
								strings.Add(true_value);
								true_value = "";
								brackets = 0;
							}
						}
						else
						{
							true_value += text[i];
						}
					}
					else
					{
						// With no parentheses open, a '+' outside quotes closes the current part.
						true_value = true_value.TrimEnd(new char[] {'+'});
						strings.Add(true_value);
						true_value = "";
						brackets = 0;
					}
				}
				else if (true_value.Length <= 0 && text[i] != '+')
				{
					true_value += text[i];
				}
			}
			// The final part is added even when empty, so at least one element is returned.
			true_value = true_value.TrimEnd(new char[] {'+'});
			strings.Add(true_value);

			return (string[])strings.ToArray(typeof(string));
		}
	}
}
