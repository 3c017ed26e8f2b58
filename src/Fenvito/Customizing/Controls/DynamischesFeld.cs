/*
 * Lays out user-placed controls and plugin UserControls in a GroupBox. Each control's position,
 * size, caption, font, colours and data binding are stored as a DynSynapse row keyed by module,
 * form class and the text of the enclosing TabPage. InitializeDynamicField builds the shared menus
 * once, and LoadDynamicField then recreates the controls from those rows. In customizing mode,
 * menu handlers add controls through insertDynSyn and switch between exclusive move, resize and
 * delete modes, which the mouse handlers apply and save through updateDynSyn or delDynSyn. At
 * runtime MaskenLaden and SaveRecord move values between the controls and the entity table, and
 * buttons start synapse DLLs.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using WindowsControlLibrary;
using WindowsControlLibrary.Interface;
using WindowsControlLibrary.Data;
using Fenvito.Interfaces;
using Fenvito.Globalization;

namespace Fenvito.Customizing.Controls
{
  /// <summary>
  /// Stellt ein dynamisches Feld zur Verfügung.
  /// </summary>
  public class DynamischesFeld : GroupBox, WindowsControlLibrary.Interface.IDynamischesFeld, WindowsControlLibrary.IProtectableControl, Fenvito.Customizing.Controls.IDynamicField
  {
    /// <summary>
    /// Das Trennzeichen sieht so aus: @@@
    /// </summary>
    private static string separator = "@@@";
    /// <summary>
    /// Das Tab-Control auf der die dynamischen Steuerelemente entstehen sollen.
    /// </summary>
    private WindowsControlLibrary.FenvitoTabControl tabControl;
    /// <summary>
    /// Verzeichnis in dem die auswählbaren Steuerelemente vermutet werden.
    /// </summary>
    private string pfad=System.Windows.Forms.Application.StartupPath+"\\Plugins\\Controls\\";
    /// <summary>
    /// <para>Das ContextMenu für das Dynamische Feld.</para>
    /// <para>Wird in der InitializeDynamicField-Methode neu zusammengebaut.</para>
    /// </summary>
    private ContextMenu BoxCm = new ContextMenu();
    /// <summary>
    /// Das ContextMenü für die im dynamischen Feld platzierten Steuerelemente.
    /// </summary> 
    private ContextMenu ControlCm = new ContextMenu();
    /// <summary>
    /// Die dynamisch erstellten Steuerelemente, die von <see cref="Fenvito.Interfaces.IUserControl"/> ableiten werden hier hinterlegt.
    /// </summary>
    private ArrayList userControls = new ArrayList();
    /// <summary>
    /// Beinhaltet alle Spaltennamen einer Datenbankabfrage.
    /// </summary>
    private ArrayList availableColums;
    /// <summary>
    /// Markiert den Löschmodus.
    /// </summary>
    private bool dispose;
    /// <summary>
    /// Markiert das aktuell markierte Control zum Verschieben.
    /// </summary>
    private bool relocate;
    /// <summary>
    /// Markiert das aktuell markierte Control zum Größenensern.
    /// </summary>
    private bool resize;
    /// <summary>
    /// Gibt an, ob das dynamische Feld bereits initialisiert wurde.
    /// </summary>
    public bool initialized;
    /// <summary>
    /// Gibt den größten reservierten Platz nach links an.
    /// </summary>
    private int links;
    /// <summary>
    /// Gibt den größten reservierten Platz nach oben an.
    /// </summary>
    private int oben;
    /// <summary>
    /// Gibt an, ob die linke Maustaste gedrückt ist.
    /// </summary>
    private bool mousepress = false;
    /// <summary>
    /// Wird für fast alle Operationen benutzt.
    /// </summary>
    private System.Drawing.Point helppoint;
    /// <summary>
    /// Speichet das ausgewählte Steuerelement ab.
    /// </summary>
    private String typaktobj = "";
    /// <summary>
    /// Verwedung finden, damit klar ist welches Objekt das Aktuelle ist.
    /// </summary>
    private Object aktobj = null;
    /// <summary>
    /// Entscheidet über den anfänglichen Zustand geschützter Felder im dynamischen Feld.
    /// </summary>
    private bool isProtected = false;
    /// <summary>
    /// Default-Font
    /// </summary>
    private Font defaultfont = new Font("Arial",9);
    /// <summary>
    /// Default-Farbe von Schrift im Vordergrund
    /// </summary>
    private Color defaultcolor_front = System.Drawing.SystemColors.ControlText;
    /// <summary>
    /// Default-Farbe von Schrift im Hintergrund
    /// </summary>
    private Color defaultcolor_back = System.Drawing.SystemColors.Control;
    #region KontextMenüs
    /// <summary>
    /// <para>Untermenü zum Hinzufügen neuer Steuerelemente.</para>
    /// </summary>
    private MenuItem BoxMi1;
    /// <summary>
    /// <para>Fügt einen Button zum DynamischenFeld hinzu. Verwendet die newButton_Click-Methode.</para>
    /// </summary>
    private MenuItem BoxMi2;
    /// <summary>
    /// <para>Aktiviert oder deaktiviert den Verschiebungsmodus.</para>
    /// <para>Zugriff erfolgt über Mausklick oder Methodenaufruf.</para>
    /// </summary>
    private MenuItem BoxMi3;
    /// <summary>
    /// <para>Fügt eine TextBox zum DynamischenFeld hinzu. Verwendet die newTextBox_Click-Methode.</para>
    /// </summary>
    private MenuItem BoxMi4;
    /// <summary>
    /// <para>Ändert die Größe von Steuerelementen, wo möglich. Zugriff über das entsprechende Steuerelement im DynamischenFeld.</para>
    /// </summary>
    private MenuItem BoxMi5;
    /// <summary>
    /// <para>Fügt ein FenvitoRichTextBox zum DynamischenFeld hinzu. Verwendet die newFenvitoRichTextBox_Click-Methode.</para>
    /// </summary>
    private MenuItem BoxMi6;
    /// <summary>
    /// <para>Aktiviert oder deaktiviert den Löschmodus.</para>
    /// <para>Zugriff erfolgt über Mausklick oder Methodenaufruf.</para>
    /// </summary>
    private MenuItem BoxMi7;
    /// <summary>
    /// <para>Ermöglicht den Zugriff auf alle vorhandenen Dll's im Verzeichnis Plugins\Controls unterhalb des Programmverzeichnisses.</para>
    /// <para>Verwendet die newDynControl_Click-Methode und die dynamisch generierten MenuItemIc's.</para>
    /// </summary>
    private MenuItem BoxMi8;
    /// <summary>
    /// <para>Fügt ein Label zum DynamischenFeld hinzu. Verwendet die newLabel_Click-Methode.</para>
    /// </summary>
    private MenuItem BoxMi9;
    /// <summary>
    /// <para>Fügt ein FenvitoComboBox zum DynamischenFeld hinzu. Verwendet die newEditableComboBox_Click-Methode.</para>
    /// </summary>
    private MenuItem BoxMi10;
    /// <summary>
    /// <para>Fügt einen IntegerTextBox zum DynamischenFeld hinzu. Verwendet die newIntegerTextBox_Click-Methode.</para>
    /// </summary>
    private MenuItem BoxMi11;
    /// <summary>
    /// <para>Fügt einen DecimalTextBox zum DynamischenFeld hinzu. Verwendet die newDecimalTextBox_Click-Methode.</para>
    /// </summary>
    private MenuItem BoxMi12;
    /// <summary>
    /// <para>Fügt ein DatePicker zum DynamischenFeld hinzu. Verwendet die newFenvitoDatePicker_Click-Methode.</para>
    /// </summary>
    private MenuItem BoxMi13;
    /// <summary>
    /// <para>Ermöglicht das Festlegen der Spaltennamen aus denen die Datenquellen für die Steuerelemente ermittelt werden sollen.</para>
    /// <para>Verwendet die configColumns-Methode.</para>
    /// </summary>
    private MenuItem BoxMi14;
    /// <summary>
    /// <para>Fügt ein TimePicker zum DynamischenFeld hinzu. Verwendet die newFenvitoTimePicker_Click-Methode.</para>
    /// </summary>
    private MenuItem BoxMi15;
    /// <summary>
    /// <para>Fügt ein CheckBox zum DynamischenFeld hinzu. Verwendet die newCheckBox_Click-Methode.</para>
    /// </summary>
    private MenuItem BoxMi16;
    /// <summary>
    /// <para>Wird von allen Steuerelementen verwendet. Ermöglicht die Umbenennung des Steuerelements.</para>
    /// </summary>
    private MenuItem ControlMi1;
    /// <summary>
    /// <para>Wird von allen Steuerelementen verwendet. Ermöglicht das Verändern der Schriftart des Steuerelements.</para>
    /// </summary>
    private MenuItem ControlMi2;
    /// <summary>
    /// <para>Wird von allen Steuerelementen verwendet.</para>
    /// <para>Ermöglicht das Ändern der Schriftfarbe des Steuerelements.</para>
    /// </summary>
    private MenuItem ControlMi3;
    /// <summary>
    /// <para>Wird von allen Steuerelementen verwendet.</para>
    /// <para>Setzt die Farben des Steuerelements auf die Standardfarben zurück.</para>
    /// </summary>
    private MenuItem ControlMi4b;
    /// <summary>
    /// <para>Wird nur von Editierbare CMombobox in DynamischenFeld's verwendet.</para>
    /// <para>Ermöglicht das Editieren der in der Combobox Liste enthaltenen Elemente.</para>
    /// </summary>
    private MenuItem ControlMi5;
    /// <summary>
    /// <para>Wird von allen Controls außer ComboBox und Button verwendet. Öffnet den Dialog zum selektieren der Datenquelle/des Datenziels.</para>
    /// </summary>
    private MenuItem ControlMi6;
    /// <summary>
    /// <para>Wird von der ComboBox verwendet. Öffnet den Dialog zum selektieren der Datenquelle.</para>
    /// </summary>
    private MenuItem ControlMi7;
    /// <summary>
    /// <para>Wird von der ComboBox verwendet. Öffnet den Dialog zum selektieren des Datenziels.</para>
    /// </summary>
    private MenuItem ControlMi8;
    /// <summary>
    /// <para>Wird eigentlich von allen Controls verwendet. Öffnet den Konfigurierungsdialog für das jeweilige Control.</para>
    /// </summary>
    private MenuItem ControlMi9;
    /// <summary>
    /// <para>Wird von Buttons verwendet. Öffnet den Dialog zum Konfigurieren der Synapse.</para>
    /// </summary>
    private MenuItem ControlMi10;

    #endregion
    /// <summary>
    /// Connection of the user who was current when the constructor ran. Inserts, updates, deletes
    /// and MaskenLaden use it, while several other statements fetch
    /// Benutzerverwaltung.User.Current.Datenbankverbindung again at the time they run.
    /// </summary>
    private DB_Connection dbConn;

    /// <summary>
    /// <para>Globaler Tabellenname.</para>
    /// <para>Wird von den Steuerelementen verwendet.</para>
    /// </summary>
    string _tableName = null;
    /// <summary>
    /// Cache behind tablePK, in the same way _tableName backs tableName; null means the value has
    /// not been read yet.
    /// </summary>
    string _tablePK = null;
    /// <summary>
    /// Gibt an, ob die Plugin-Steuerelemente bereits ins Menü geladen wurden.
    /// </summary>
    private bool dllStringsInitialized;

    /// <summary>
    /// Liest den Tabellennamen einmal aus und gibt ihn anschließend immer nur noch zurück
    /// </summary>
    string tableName {
      // The first read needs FindForm to return an IBaseForm whose Customizing entity has a table,
      // otherwise the cast or a member access throws. After that the cached name is returned
      // without asking the form again.
      get {
        if (_tableName == null)
          _tableName = ((IBaseForm)FindForm()).Customizing.EntityParameter.Tabelle.TableName;
        return _tableName;
      }
    }
    /// <summary>
    /// Liest den Primärschlüsselnamen einmal aus und gibt ihn anschließend immer nur noch zurück
    /// </summary>
    string tablePK {
      get {
        // Reads the primary key column name with the same one-time caching and the same IBaseForm
        // precondition as tableName. MaskenLaden needs it to select a single row by ID.
        if (_tablePK == null)
          _tablePK = ((IBaseForm)FindForm()).Customizing.EntityParameter.Tabelle.PrimaryKey.ColumnName;
        return _tablePK;
      }
    }
    /// <summary>
    /// Starts as true so that the first ColumnExists call loads the column list. The configuration
    /// dialog handlers set it back to true after they close, so the next check reloads the list.
    /// </summary>
    bool availableColumsChanged = true;
    /// <summary>
    /// Lets OnVisibleChanged show its warning about a missing initialization only on the first time
    /// the field becomes visible.
    /// </summary>
    bool firsttime = true;
    #region Konstruktor
    /// <summary>
    /// Der Kontruktor
    /// </summary>
    public DynamischesFeld() : base()
    {
      // InitializeComponent is empty. The real setup happens later in InitializeDynamicField, once
      // the field has a parent chain up to a form.
      InitializeComponent();
      availableColums = new ArrayList();
      // The current user must already exist when the control is constructed, because the
      // connection is read here once. A later change of the current user does not replace dbConn.
      dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung ;
    }	
    #endregion

    #region InitializeDynamicField
    /// <summary>
    /// Diese Methode initialisiert das Dynamische Feld.
    /// </summary>
    /// <param name="tabControl">Tabcontrol der ausehen soll wie das dynamische Feld im Aktuellen Modus.</param>
    public void InitializeDynamicField(System.Windows.Forms.TabControl tabControl)
    {
        // The passed tab control must be a FenvitoTabControl, otherwise this cast throws before
        // any initialization happens. The only use shown is its ControlGuid, which insertDynSyn
        // stores with each new row.
        this.tabControl=(WindowsControlLibrary.FenvitoTabControl)tabControl;
        InitializeDynamicField();
    }
    /// <summary>
    /// Diese Methode initialisiert das Dynamische Feld. 
    /// </summary>
    /// <param name="typ">Klassenname des zu überwachenden Tabcontrols.</param>
    public void InitializeDynamicField(String typ)
    {
        // Keeps the given class name in typaktobj and then runs the shared initialization.
        typaktobj = typ;
        InitializeDynamicField();
    }
    /// <summary>
    /// Diese Methode initialisiert das Dynamische Feld.
    /// </summary>
    /// <remarks>
    /// Vorher muss die InitializeDynamicField(Tabcontrol tabControl) aufgerufen werden um die InitializeDynamicField()-Methode aktiv werden zu lassen. 
    /// </remarks>
    public void InitializeDynamicField()
    {
        // All three overloads end here, and the initialized flag makes every call after the first
        // one do nothing. A later call through the TabControl overload still replaces tabControl,
        // because that assignment happens before this check.
        if(!initialized)
        {
            this.Text = Sprachtools.Translate("");

            // These menu items are created once and shared by every placed control.
            // ControlCm_Popup puts them back into ControlCm each time it opens. ControlMi6 and
            // ControlMi8 are wired to the same handler, selectDynControlDestination.
            ControlMi1 = new MenuItem(Sprachtools.Translate("Bezeichnung ändern"), new EventHandler(rename_Click));
            ControlMi2 = new MenuItem(Sprachtools.Translate("Schriftart ändern"), new EventHandler(refont_Click));
            ControlMi3 = new MenuItem(Sprachtools.Translate("Schriftfarbe ändern"), new EventHandler(repaint_Click));
            ControlMi4b = new MenuItem("Farben zurücksetzen", new EventHandler(restorecolor_Click));
            ControlMi5 = new MenuItem(Sprachtools.Translate("Elemente bearbeiten"), new EventHandler(editElementsInComboBox));
            ControlMi6 = new MenuItem(Sprachtools.Translate("Datenquelle/-ziel wählen"), new EventHandler(selectDynControlDestination));
            ControlMi7 = new MenuItem(Sprachtools.Translate("Datenquelle wählen"), new EventHandler(selectDynControlSource));
            ControlMi8 = new MenuItem(Sprachtools.Translate("Datenziel wählen"), new EventHandler(selectDynControlDestination));
            ControlMi9 = new MenuItem(Sprachtools.Translate("Konfigurieren"), new EventHandler(dynControlConfiguration));
            ControlMi10 = new MenuItem(Sprachtools.Translate("Synapse konfigurieren"), new EventHandler(selectSynapse));

            // The plugin submenu is filled lazily. Opening "Hinzufügen" runs LoadDllStrings, so
            // the Plugins folder is only scanned once this submenu is shown.
            BoxMi1 = new MenuItem(Sprachtools.Translate("Hinzufügen"));
            BoxMi1.Popup += new EventHandler(BoxMi1PopUp);
            BoxMi2 = new MenuItem(Sprachtools.Translate("Button"), new EventHandler(newButton_Click));
            BoxMi3 = new MenuItem(Sprachtools.Translate("Elemente verschieben"), new EventHandler(relocate_Click));
            BoxMi4 = new MenuItem(Sprachtools.Translate("TextBox"), new EventHandler(newTextBox_Click));
            BoxMi5 = new MenuItem(Sprachtools.Translate("Größe ändern"), new EventHandler(resize_Click));
            BoxMi6 = new MenuItem(Sprachtools.Translate("RichTextBox"), new EventHandler(newFenvitoRichTextBox_Click));
            BoxMi7 = new MenuItem(Sprachtools.Translate("Elemente löschen"), new EventHandler(delete_Click));
            BoxMi8 = new MenuItem(Sprachtools.Translate("Individuelle Steuerelemente"));
            BoxMi9 = new MenuItem(Sprachtools.Translate("Label"), new EventHandler(newLabel_Click));
            BoxMi10 = new MenuItem(Sprachtools.Translate("ComboBox"), new EventHandler(newEditableComboBox_Click));
            BoxMi11 = new MenuItem(Sprachtools.Translate("IntegerTextBox"), new EventHandler(newIntegerTextBox_Click));
            BoxMi12 = new MenuItem(Sprachtools.Translate("DecimalTextBox"), new EventHandler(newDecimalTextBox_Click));
            BoxMi13 = new MenuItem(Sprachtools.Translate("DatePicker"), new EventHandler(newFenvitoDatePicker_Click));
            BoxMi14 = new MenuItem(Sprachtools.Translate("Spalten konfigurieren"), new EventHandler(configColumns));
            BoxMi15 = new MenuItem(Sprachtools.Translate("TimePicker"), new EventHandler(newFenvitoTimePicker_Click));
            BoxMi16 = new MenuItem(Sprachtools.Translate("CheckBox"), new EventHandler(newCheckBox_Click));

            // A MenuItem with the text "-" is shown as a separator. The order of the add menu is:
            // button, label, checkbox, combo box, the three text boxes, the date and time pickers,
            // and then the plugin submenu.
            BoxMi1.MenuItems.AddRange(new MenuItem[]{BoxMi2, new MenuItem("-"), BoxMi9,new MenuItem("-"), BoxMi16, new MenuItem("-"), BoxMi10, new MenuItem("-"), BoxMi4, BoxMi11, BoxMi12, new MenuItem("-"), BoxMi13, BoxMi15, new MenuItem("-"), BoxMi8});

            // The positions are fixed: 0 add, 2 move, 3 resize, 5 delete, 7 column configuration.
            // relocate_Click, resize_Click and delete_Click put recreated items back at indices 2,
            // 3 and 5, so this layout has to stay in step with those methods.
            BoxCm.MenuItems.Clear();
            BoxCm.MenuItems.Add(0,BoxMi1);
            BoxCm.MenuItems.Add(1,new MenuItem(Sprachtools.Translate("-")));
            BoxCm.MenuItems.Add(2,BoxMi3);
            BoxCm.MenuItems.Add(3,BoxMi5);
            BoxCm.MenuItems.Add(4,new MenuItem(Sprachtools.Translate("-")));
            BoxCm.MenuItems.Add(5,BoxMi7);
            BoxCm.MenuItems.Add(6,new MenuItem(Sprachtools.Translate("-")));
            BoxCm.MenuItems.Add(7,BoxMi14);

            // The editing menu is only attached to the group box in customizing mode. The Popup
            // handlers below are registered in every mode.
            if(Customizing.Base.CustomizingMode)
                this.ContextMenu = BoxCm;
            // BoxCm_Popup remembers where the menu was opened. The add handlers then centre the
            // new control on that point through SetControlSettings(Control).
            BoxCm.Popup += new EventHandler(BoxCm_Popup);
            ControlCm.Popup += new EventHandler(ControlCm_Popup);
            
            // The flag is set before loading. If LoadDynamicField throws, the field still counts
            // as initialized and a later call will not try to load again.
            initialized=true;
            LoadDynamicField();
        }
    }
    #endregion

    /// <summary>
    /// Lädt die all auswählbaren Controlls und integriert sie in die kontextmenus
    /// </summary>
    private void BoxMi1PopUp(object sender, EventArgs e)
    {
        // After the first successful scan, LoadDllStrings returns at once because of
        // dllStringsInitialized, so opening the menu again does not add duplicate entries.
        LoadDllStrings(BoxMi8);
    }

    #region AktuellesObjekt
    /// <summary>
    /// Plain accessor for aktobj. setAktuellesObjekt also writes this field and, in addition,
    /// starts the automatic synapses.
    /// </summary>
    public object AktuellesObjekt
    {
        get { return aktobj; }
        set { aktobj = value; }
    }
    #endregion

    #region LoadDynamicField()
    /// <summary>
    /// Needs a parent chain that ends in a Form, because it walks Parent to find the tab page and
    /// calls FindForm to build the query.
    /// </summary>
    private void LoadDynamicField()
    {
      // Ermittelt die Karteikarte, auf der das dynamische Feld liegt
      Control helper = this.Parent;
      string key = "";
      // Walks up the parents until the form. key becomes the text of the nearest TabPage, or stays
      // empty when the field is not inside a tab page, so fields on different tab pages of one
      // form keep separate rows.
      while(!(helper is Form))
      {
        if (helper is TabPage)
        {
          key = helper.Text;
          break;
        }
        
        helper = helper.Parent;
      }
      Form form = this.FindForm();
      // The module part is the form type's module string cut before its last dot, so a module
      // named Sales.exe gives Sales. Single quotes in the tab text are doubled so that they stay
      // inside the SQL literal.
      string sqlstr = "SELECT * FROM DynSynapse where " +
        "aModul = '" + form.GetType().Module.ToString().Substring(0, form.GetType().Module.ToString().LastIndexOf(".")) + "'" +
        " and aFormular = '" + form.GetType().Name + "'" +
        " and aKartei = '" + key.Replace("'", "''") + "'";
      FenvitoDataTable zdt = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, sqlstr);
      // Each DynSynapse row becomes one control, and aTyp picks the class. "Button" and
      // "FenvitoButton" both create a FenvitoButton, and every unknown type name is treated as a
      // plugin DLL.
      while (!zdt.EOF)
      {
        switch (zdt.GetString("aTyp"))
        {
          case "Button":
          case "FenvitoButton":
            FenvitoButton button = new FenvitoButton();
            if (Customizing.Base.CustomizingMode)
              button.ContextMenu = ControlCm;
            // SetControlSettings sets the location, tag, font and colours, adds the control and
            // hooks the mouse handlers. SetExtendedControlSettings then applies the stored size
            // and extends links and oben. All branches keep this order.
            SetControlSettings(button, zdt);
            SetExtendedControlSettings(button, zdt);
            break;
          case "FenvitoLabel":
            FenvitoLabel label = new FenvitoLabel();
            if (Customizing.Base.CustomizingMode)
              label.ContextMenu = ControlCm;
            SetControlSettings(label, zdt);
            SetExtendedControlSettings(label, zdt);
            break;
          case "DynEditableComboBox":
            DynEditableComboBox tempcbox = new DynEditableComboBox();
            // For combo boxes, aDynControlConfig holds the list style. "1" gives a pick-only
            // DropDownList, and any other value gives an editable DropDown.
            // newEditableComboBox_Click writes "0" there.
            if (zdt.GetString("aDynControlConfig") == "1")
              tempcbox.DropDownStyle = ComboBoxStyle.DropDownList;
            else
              tempcbox.DropDownStyle = ComboBoxStyle.DropDown;
            if (Customizing.Base.CustomizingMode)
              tempcbox.ContextMenu = ControlCm;
            SetControlSettings(tempcbox, zdt);
            // When the row names a source column, the items come from the module table and key
            // column stored in the row, and the user is not asked about adding new entries.
            // Otherwise the items are the DynSynapseComboBox rows whose ComboBoxID matches this
            // control's DynSynapseID, which SetControlSettings has just put into the tag.
            if (zdt.GetString("aDynControlSource").Length > 0)
            {
              tempcbox.FragenObHinzufügen = false;
              tempcbox.SetContent(this, "Elemente", Benutzerverwaltung.User.Current.Datenbankverbindung, zdt.GetString("aDynControlModul"), zdt.GetString("aDynControlPK"), zdt.GetString("aDynControlSource"));
            }
            else
              tempcbox.SetContent("Elemente", Benutzerverwaltung.User.Current.Datenbankverbindung, "DynSynapseComboBox", "ComboBoxID", zdt.GetString("DynSynapseID"), "ID", "aContent", "WHERE ComboBoxID=" + ((DynControlTag)tempcbox.Tag).DynSynapseID.ToString());

            // Errors while filling the list are ignored, so one broken combo box does not stop the
            // remaining rows from loading.
            try
            {
              tempcbox.FillComboBox();
            }
            catch
            {
              // tolerable Fehler
            }
            SetExtendedControlSettings(tempcbox, zdt);

            // Changes are reported to the form only on a FenvitoBaseForm, whose
            // DatensatzWurdeVerändert handler marks the record as changed. The other input
            // controls below are wired the same way.
            if (FindForm() is FenvitoBaseForm)
              tempcbox.ContentChanged += new EventHandler(((FenvitoBaseForm)FindForm()).DatensatzWurdeVerändert);
            break;
          case "FenvitoCheckBox":
            FenvitoCheckBox checkbox = new FenvitoCheckBox();
            if (Customizing.Base.CustomizingMode)
              checkbox.ContextMenu = ControlCm;
            SetControlSettings(checkbox, zdt);
            SetExtendedControlSettings(checkbox, zdt);
            if (FindForm() is FenvitoBaseForm)
              checkbox.ContentChanged += new EventHandler(((FenvitoBaseForm)FindForm()).DatensatzWurdeVerändert);
            break;
          case "FenvitoTextBox":
            FenvitoTextBox textbox = new FenvitoTextBox();
            if (Customizing.Base.CustomizingMode)
              textbox.ContextMenu = ControlCm;
            // For plain and integer text boxes, aDynControlConfig holds the maximum length as a
            // whole number. The add handlers write the box's MaxLength there.
            textbox.MaxLength = zdt.GetInt32("aDynControlConfig");
            SetControlSettings(textbox, zdt);
            SetExtendedControlSettings(textbox, zdt);
            if (FindForm() is FenvitoBaseForm)
              textbox.ContentChanged += new EventHandler(((FenvitoBaseForm)FindForm()).DatensatzWurdeVerändert);
            break;
          case "IntegerTextBox":
            IntegerTextBox itextbox = new IntegerTextBox();
            if (Customizing.Base.CustomizingMode)
              itextbox.ContextMenu = ControlCm;
            itextbox.MaxLength = zdt.GetInt32("aDynControlConfig");
            SetControlSettings(itextbox, zdt);
            SetExtendedControlSettings(itextbox, zdt);
            if (FindForm() is FenvitoBaseForm)
              itextbox.ContentChanged += new EventHandler(((FenvitoBaseForm)FindForm()).DatensatzWurdeVerändert);
            break;
          case "DecimalTextBox":
            DecimalTextBox dtextbox = new DecimalTextBox();
            if (Customizing.Base.CustomizingMode)
              dtextbox.ContextMenu = ControlCm;
            // aDynControlConfig holds the largest allowed value, and the smallest is its negation.
            // The number of decimals is the length of the text after the last comma, so "9999,99"
            // gives format "n2". Without a comma LastIndexOf returns -1 and the whole text length
            // is used, so "500" gives "n3".
            dtextbox.MaxValue = zdt.GetDecimal("aDynControlConfig");
            dtextbox.MinValue = dtextbox.MaxValue * -1;
            dtextbox.Format = "n" + zdt.GetString("aDynControlConfig").Substring(zdt.GetString("aDynControlConfig").LastIndexOf(",") + 1).Length.ToString();
            SetControlSettings(dtextbox, zdt);
            SetExtendedControlSettings(dtextbox, zdt);
            if (FindForm() is FenvitoBaseForm)
              dtextbox.ContentChanged += new EventHandler(((FenvitoBaseForm)FindForm()).DatensatzWurdeVerändert);
            break;
          case "DynDatePicker":
            DynDatePicker dateTimePicker = new DynDatePicker();
            if (Customizing.Base.CustomizingMode)
              dateTimePicker.ContextMenu = ControlCm;
            SetControlSettings(dateTimePicker, zdt);
            SetExtendedControlSettings(dateTimePicker, zdt);
            if (FindForm() is FenvitoBaseForm)
              dateTimePicker.ContentChanged += new EventHandler(((FenvitoBaseForm)FindForm()).DatensatzWurdeVerändert);
            break;
          case "FenvitoTimePicker":
            FenvitoTimePicker timePicker = new FenvitoTimePicker();
            if (Customizing.Base.CustomizingMode)
              timePicker.ContextMenu = ControlCm;
            SetControlSettings(timePicker, zdt);
            SetExtendedControlSettings(timePicker, zdt);
            if (FindForm() is FenvitoBaseForm)
              timePicker.ContentChanged += new EventHandler(((FenvitoBaseForm)FindForm()).DatensatzWurdeVerändert);
            break;
          case "FenvitoRichTextBox":
            FenvitoRichTextBox richTextBox = new FenvitoRichTextBox();
            if(Customizing.Base.CustomizingMode)
              richTextBox.ContextMenu = ControlCm;
            SetControlSettings(richTextBox, zdt);
            SetExtendedControlSettings(richTextBox, zdt);
            // A rich text box loaded from a row always ends up unprotected, whatever the Protected
            // setting of the field.
            richTextBox.Protected = false;
            if (FindForm() is FenvitoBaseForm)
              richTextBox.ContentChanged += new EventHandler(((FenvitoBaseForm)FindForm()).DatensatzWurdeVerändert);
            break;
          default:
            // User-Control laden
            object temp = null;
            // Any other aTyp names a plugin. The file is aPfad + aTyp + ".dll" and the type is
            // "aTyp.aTyp", so aTyp "Map" loads Map.dll and creates Map.Map.
            string steuerelement = zdt.GetString("aTyp");
            string pfad = zdt.GetString("aPfad") + steuerelement + ".dll";
            try
            {
              // If loading fails, the exception is reported and temp stays null, so this row is
              // skipped and loading goes on with the next row.
              temp = ObjectSupport.LoadDLLFromPathWithoutAppDomain(pfad, steuerelement + "." + steuerelement);
            }
            catch(Exception ex)
            {
              FenvitoEvents.Notification(ex);
            }
            if (temp != null)
            {
              // The three type checks throw InvalidCastException with a translated reason, which
              // is shown in a warning box. Any other exception gets a generic notification.
              try
              {
                //Steht bereits erstmal fest nur zur Prävention
                if (!(temp is Control))
                  throw new InvalidCastException(Sprachtools.Translate("Das Objekt \"{0}\" konnte nicht geladen werden\r\nda es kein Steuerelement ist.", steuerelement));
                if (!(temp is UserControl ))
                  throw new InvalidCastException(Sprachtools.Translate("Das Objekt \"{0}\" konnte nicht geladen werden\r\nda es ist nicht vom Typ \"UserControl\" ist.", steuerelement));
                if (!(temp is Fenvito.Interfaces.IUserControl))
                  throw new InvalidCastException(Sprachtools.Translate("Das Steuerelement \"{0}\" konnte nicht geladen werden\r\nda es das Interface \"IUserControl\" nicht implementiert.", steuerelement));

                Control control = (Control)temp;
                // Keeping the plugin in userControls is what lets RecordChanged and SaveRecord
                // reach it. Mouse_Up removes it again when the plugin is deleted.
                userControls.Add(temp);

                // evtl. Events an das Form weiterleiten
                if (FindForm() is FenvitoBaseForm)
                  ((FenvitoBaseForm)FindForm()).ChangedHandlerInstallieren(control);

                SetControlSettings(control, zdt);
                SetExtendedControlSettings(control, zdt);
              }
              catch (InvalidCastException ex)
              {
                MessageBox.Show(ex.Message, Sprachtools.Translate("Laden der DLL fehlgeschlagen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
              }
              catch (Exception)
              {
                FenvitoEvents.Notification(Sprachtools.Translate("Eine entsprechende Datei wurde gefunden es handelte sich jedoch nicht um ein gültiges Control"));
              }
            }
            break;
        }

        // Moves to the next DynSynapse row. The loop ends at EOF, so a tab page without rows
        // creates no controls.
        zdt.Next();
      }
      // At this point links and oben hold the farthest right and bottom edges of the loaded
      // controls. Adding each ancestor's Left and Top converts them to form coordinates. For
      // example, an edge at 300 inside a field at Left 10 on a tab page at Left 4 gives 314.
      helper = this.Parent;
      while (!(helper is Form))
      {
        links = links + helper.Left;
        oben = oben + helper.Top;
        helper = helper.Parent;
      }
      // The form's minimum size only grows, never shrinks, so that every control stays reachable.
      // There is a margin of 15 pixels across and 50 down, so links 314 makes the minimum width at
      // least 329.
      if(form.MinimumSize.Width < links + 15)
        form.MinimumSize = new Size(links + 15, form.MinimumSize.Height);
      if(form.MinimumSize.Height < oben + 50)
        form.MinimumSize = new Size(form.MinimumSize.Width, oben + 50);
    }
    #endregion

    #region SetControlSettings/SetExtendedControlSettings
    /// <summary>
    /// Initialisiert die Steuerelemente im DynamischenFeld, nachdem alle Daten aus der Datenbank eingelesen wurden.
    /// </summary>
    /// <param name="control">Steuerelement das Initialisiert werden soll.</param>
    /// <param name="zdt">Datensatz mit den Daten für das Steuerelement.</param>
    private void SetControlSettings(Control control, FenvitoDataTable zdt)
    {
      if (control.Width<20) control.Width = 20;
      if (control.Width > Width - control.Left) control.Width = Width - control.Left;
      if (control.Height < 20) control.Height = 20;
      if (control.Height > Height - control.Top) control.Height = Height - control.Top;
      // The stored links and oben columns are the control's top-left corner in field coordinates,
      // as written by insertDynSyn and updateDynSyn.
      control.Location = new Point(zdt.GetInt32("links"), zdt.GetInt32("oben"));
      control.Name = zdt.GetString("aName");
      control.Text = zdt.GetString("aBeschriftung");
      // For buttons, the tag is built from aKlasse, aPfad and bSynapseEnabled, which StartDLL
      // later uses to load and run a synapse. Other controls get the destination and source column
      // names that MaskenLaden, SaveRecord and the context menu read.
      if (control is FenvitoButton)
        control.Tag = new DynControlTag(zdt.GetInt32("DynSynapseID"), zdt.GetString("aKlasse"), zdt.GetString("aPfad"), zdt.GetBoolean("bSynapseEnabled"));
      else
        control.Tag = new DynControlTag(zdt.GetInt32("DynSynapseID"), zdt.GetString("aDynControlDestination"), zdt.GetString("aDynControlSource"));
      // Font and colours are parsed from the stored text. Unreadable values fall back to
      // defaultfont and to the default front and back colours.
      control.Font = getFont(zdt.GetString("aSchriftart"));
      control.ForeColor = getColor(zdt.GetString("aARGBSchrift"), defaultcolor_front);
      control.BackColor = getColor(zdt.GetString("aARGBHintergrund"), defaultcolor_back);
      control.TabIndex = zdt.GetInt32("TabIndex");
      // Every loaded control gets the mouse handlers in any mode. This is why a click on a button
      // can start its synapse at runtime as well.
      Controls.Add(control);
      control.MouseDown += new MouseEventHandler(Mouse_Down);
      control.MouseMove += new MouseEventHandler(Mouse_Move);
      control.MouseUp += new MouseEventHandler(Mouse_Up);
    }

    /// <summary>
    /// Applies the stored width and height. It also raises links and oben to the right and bottom
    /// edge of this control when it reaches further than any before: links 40 and width 120 give
    /// 160.
    /// </summary>
    private void SetExtendedControlSettings(Control button, FenvitoDataTable zdt)
    {
      button.Width = zdt.GetInt32("horizontal");
      button.Height = zdt.GetInt32("vertikal");
      if (zdt.GetInt32("links") + button.Width > links)
        links = zdt.GetInt32("links") + button.Width;
      if (zdt.GetInt32("oben") + button.Height > oben)
        oben = zdt.GetInt32("oben") + button.Height;
    }
    #endregion

    #region getFont/getColor

    private Font getFont(string schriftText)
    {
      try
      {
        // The separator has no regex metacharacters, so this split treats "@@@" as literal text.
        Regex r = new Regex(separator);
        String[] sa = r.Split(schriftText);
        FontStyle fontstyle = FontStyle.Regular;
        if (sa[2] == "True") fontstyle |= FontStyle.Bold;
        if (sa[3] == "True") fontstyle |= FontStyle.Italic;
        if (sa[4] == "True") fontstyle |= FontStyle.Underline;
        if (sa[5] == "True") fontstyle |= FontStyle.Strikeout;
        // The size is parsed with the current culture, which matches how Font.Size was turned into
        // text when the row was saved.
        return new Font(sa[0], float.Parse(sa[1]), fontstyle);
      }
      catch (Exception)
      {
        // Default-schriftart:
        return defaultfont;
      }
    }

    private Color getColor(string farbText, Color DefaultColor)
    {
      try
      {
        Regex r = new Regex(separator);
        String[] sa = r.Split(farbText);
        if (sa[0].StartsWith("SC:"))
        {
          // The name after "SC:" is resolved. A name that is not a system colour, or is unknown,
          // falls back to the default.
          System.Drawing.Color tempColor = System.Drawing.Color.FromName(sa[0].Substring(3));
          if (!tempColor.IsSystemColor) 
            return DefaultColor;
          return tempColor;
        }
        else if (sa[0].StartsWith("0x"))
        {
          // This allows color definitions in form of hex numbers beginning with "0x"
          try
          {
            // Hex text such as "0xFF0000FF" is parsed as a 32-bit ARGB value, alpha FF and blue
            // FF, which gives opaque blue. If parsing fails, execution falls through to the
            // four-part parse, which then returns the default.
            return Color.FromArgb(System.Convert.ToInt32(sa[0], 16));
          }
          catch
          {
            // Nothing
          }
        }

        // Legacy format: "255@@@0@@@128@@@0" gives alpha 255, red 0, green 128 and blue 0. Missing
        // parts throw and lead to DefaultColor.
        return Color.FromArgb(int.Parse(sa[0]), int.Parse(sa[1]), int.Parse(sa[2]), int.Parse(sa[3]));
      }
      catch (Exception)
      {
        return DefaultColor;
      }
    }
    #endregion

    #region BoxCm_Popup
    /// <summary>
    /// Erzeugt ein Hilfspunkt aus den aktuellen Mauskoordinaten um den relativen Bezug zu 
    /// dem DynamischesFeld herzustellen.
    /// </summary>
    private void BoxCm_Popup(Object sender, EventArgs e)
    {
      // The point is taken when the menu opens, not when an item is clicked. A new control is
      // therefore centred where the user right-clicked the box.
      helppoint =  PointToClient(Cursor.Position);
    }
    #endregion

    #region ControlCm_Popup
    /// <summary>
    /// Menü einer bestimmten Komponente
    /// </summary>
    private void ControlCm_Popup(object sender, EventArgs e)
    {
      // ControlCm is shared by all placed controls, so its items are rebuilt on every opening from
      // the type of the clicked control. The type checks below are separate ifs; the combo box and
      // label branches clear what came before.
      ContextMenu cm = (ContextMenu)sender;
      Control auswahl = cm.SourceControl;
      if (auswahl is FenvitoButton)
      {
        int zaehler=0;
        ControlCm.MenuItems.Clear();

        String status;
        // The status is "---" when neither a class nor a path is set. Otherwise it follows
        // SynapseEnabled.
        if (((DynControlTag)auswahl.Tag).DynContentDestination == "" && ((DynControlTag)auswahl.Tag).DynContentSource == "") status = "---";
        else status = ((DynControlTag)auswahl.Tag).SynapseEnabled ? "Aktiviert" : "DEAKTIVIERT";

        MenuItem mi=new MenuItem(Sprachtools.Translate("ID: {0}", ((DynControlTag)auswahl.Tag).DynSynapseID.ToString()));
        MenuItem mi2 = new MenuItem(Sprachtools.Translate("Status: {0}", status));
        // A synapse is only named when both destination and source are filled. Otherwise "Keine"
        // is shown.
        MenuItem mi3 = new MenuItem("Synapse: " + ((((DynControlTag)auswahl.Tag).DynContentDestination.Length > 0 && ((DynControlTag)auswahl.Tag).DynContentSource.Length > 0) ? ((DynControlTag)auswahl.Tag).DynContentDestination : "Keine"));

        // The information entries are disabled, so they are shown but cannot be chosen.
        mi.Enabled = false;
        mi2.Enabled = false;
        mi3.Enabled = false;

        // zaehler counts the insert positions so that the entries keep the order in which they are
        // added.
        ControlCm.MenuItems.Add(zaehler++, mi);
        ControlCm.MenuItems.Add(zaehler++, mi2);
        ControlCm.MenuItems.Add(zaehler++, mi3);
        ControlCm.MenuItems.Add(zaehler++, new MenuItem(Sprachtools.Translate("-")));
        ControlCm.MenuItems.Add(zaehler++, ControlMi9);
        ControlCm.MenuItems.Add(zaehler++, ControlMi10);
        ControlCm.MenuItems.Add(zaehler++, new MenuItem(Sprachtools.Translate("-")));
        ControlCm.MenuItems.Add(zaehler++, ControlMi1);
      }
      else
        ControlCm.MenuItems.Clear();

      // Labels only offer renaming, plus the font and colour entries added at the end.
      if (auswahl is Label)
      {
        ControlCm.MenuItems.Clear();
        ControlCm.MenuItems.Add(0,ControlMi1);
      }

      if (auswahl is FenvitoCheckBox)
      {
        int zaehler=0;
        MenuItem mi=new MenuItem(Sprachtools.Translate("ID: {0}", ((DynControlTag)auswahl.Tag).DynSynapseID.ToString()));
        // The destination is shown without Customizing.Base.CustomColumnPrefix. With the prefix
        // "cust_", the column "cust_Note" is shown as "Note".
        MenuItem mi2 = new MenuItem("Quelle/Ziel: " + (((DynControlTag)auswahl.Tag).DynContentDestination.Length > 0 ? ((DynControlTag)auswahl.Tag).DynContentDestination.Substring(Customizing.Base.CustomColumnPrefix.Length) : "Keins"));
        mi.Enabled = false;
        mi2.Enabled = false;

        ControlCm.MenuItems.Add(zaehler++, mi);
        ControlCm.MenuItems.Add(zaehler++, mi2);
        ControlCm.MenuItems.Add(zaehler++, new MenuItem(Sprachtools.Translate("-")));
        ControlCm.MenuItems.Add(zaehler++, ControlMi9);
        ControlCm.MenuItems.Add(zaehler++, ControlMi6);
        ControlCm.MenuItems.Add(zaehler++, new MenuItem(Sprachtools.Translate("-")));
        ControlCm.MenuItems.Add(zaehler++, ControlMi1);
      }

      if (auswahl is FenvitoRichTextBox)
      {
        int zaehler=0;
        MenuItem mi=new MenuItem(Sprachtools.Translate("ID: {0}", ((DynControlTag)auswahl.Tag).DynSynapseID.ToString()));
        MenuItem mi2 = new MenuItem(Sprachtools.Translate("Typ: RichTextBox"));
        MenuItem mi3 = new MenuItem("Quelle/Ziel: "+(((DynControlTag)auswahl.Tag).DynContentDestination.Length>0?((DynControlTag)auswahl.Tag).DynContentDestination.Substring(Customizing.Base.CustomColumnPrefix.Length):"Keins"));
        mi.Enabled = false;
        mi2.Enabled = false;
        mi3.Enabled = false;

        ControlCm.MenuItems.Add(zaehler++, mi);
        ControlCm.MenuItems.Add(zaehler++, mi2);
        ControlCm.MenuItems.Add(zaehler++, mi3);
        ControlCm.MenuItems.Add(zaehler++, new MenuItem(Sprachtools.Translate("-")));
        ControlCm.MenuItems.Add(zaehler++, ControlMi9);
        ControlCm.MenuItems.Add(zaehler++, ControlMi6);
        ControlCm.MenuItems.Add(zaehler++, new MenuItem(Sprachtools.Translate("-")));
      }

      // For all Textbox-Classes
      if (auswahl is TextBox)
      {
        // Applies to any TextBox-derived control. typ stays empty for a TextBox that is none of
        // the three named kinds.
        int zaehler = 0;

        string typ = "";
        if (auswahl is IntegerTextBox)
          typ = "IntegerTextBox";
        else if (auswahl is DecimalTextBox)
          typ = "DecimalTextBox";
        else if (auswahl is FenvitoTextBox)
          typ = "TextBox";

        MenuItem mi =new MenuItem(Sprachtools.Translate("ID: {0}", ((DynControlTag)auswahl.Tag).DynSynapseID.ToString()));
        MenuItem mi2 = new MenuItem(Sprachtools.Translate("Typ: {0}", typ));
        MenuItem mi3 = new MenuItem("Quelle/Ziel: " + (((DynControlTag)auswahl.Tag).DynContentDestination.Length > 0 ? ((DynControlTag)auswahl.Tag).DynContentDestination.Substring(Customizing.Base.CustomColumnPrefix.Length) : "Keins"));
        mi.Enabled = false;
        mi2.Enabled = false;
        mi3.Enabled = false;

        ControlCm.MenuItems.Add(zaehler++, mi);
        ControlCm.MenuItems.Add(zaehler++, mi2);
        ControlCm.MenuItems.Add(zaehler++, mi3);
        ControlCm.MenuItems.Add(zaehler++, new MenuItem(Sprachtools.Translate("-")));
        ControlCm.MenuItems.Add(zaehler++, ControlMi9);
        ControlCm.MenuItems.Add(zaehler++, ControlMi6);
        ControlCm.MenuItems.Add(zaehler++, new MenuItem(Sprachtools.Translate("-")));
      }

      // For Datepicker and TimePicker
      if (auswahl is FenvitoDatePicker || auswahl is FenvitoTimePicker)
      {
        int zaehler=0;
        MenuItem mi =new MenuItem(Sprachtools.Translate("ID: {0}",((DynControlTag)auswahl.Tag).DynSynapseID.ToString()));
        MenuItem mi2 = new MenuItem("Quelle/Ziel: " + (((DynControlTag)auswahl.Tag).DynContentDestination.Length > 0 ? ((DynControlTag)auswahl.Tag).DynContentDestination.Substring(Customizing.Base.CustomColumnPrefix.Length) : "Keins"));
        mi.Enabled = false;
        mi2.Enabled = false;

        ControlCm.MenuItems.Add(zaehler++, mi);
        ControlCm.MenuItems.Add(zaehler++, mi2);
        ControlCm.MenuItems.Add(zaehler++, new MenuItem(Sprachtools.Translate("-")));
        ControlCm.MenuItems.Add(zaehler++, ControlMi9);
        ControlCm.MenuItems.Add(zaehler++, ControlMi6);
        ControlCm.MenuItems.Add(zaehler++, new MenuItem(Sprachtools.Translate("-")));
      }

      // The combo box branch clears everything added before. The source is shown without the
      // prefix when it starts with it, and as "Eigene Tabelle" when it is empty.
      if (auswahl is ComboBox)
      {
        ControlCm.MenuItems.Clear();
        int zaehler=0;

        MenuItem mi=new MenuItem(Sprachtools.Translate("ID: {0}", ((DynControlTag)auswahl.Tag).DynSynapseID.ToString()));
        MenuItem mi3 = new MenuItem("Quelle: "+(((DynControlTag)auswahl.Tag).DynContentSource.Length>0?(Regex.IsMatch(((DynControlTag)auswahl.Tag).DynContentSource, "^" + Customizing.Base.CustomColumnPrefix)?((DynControlTag)auswahl.Tag).DynContentSource.Substring(Customizing.Base.CustomColumnPrefix.Length):((DynControlTag)auswahl.Tag).DynContentSource):"Eigene Tabelle"));
        MenuItem mi4 = new MenuItem("Ziel: " + (((DynControlTag)auswahl.Tag).DynContentDestination.Length > 0 ? ((DynControlTag)auswahl.Tag).DynContentDestination.Substring(Customizing.Base.CustomColumnPrefix.Length) : "Keins"));
        mi.Enabled = false;
        mi3.Enabled = false;
        mi4.Enabled = false;

        ControlCm.MenuItems.Add(zaehler++, mi);
        ControlCm.MenuItems.Add(zaehler++, mi3);
        ControlCm.MenuItems.Add(zaehler++, mi4);
        ControlCm.MenuItems.Add(zaehler++, new MenuItem(Sprachtools.Translate("-")));

        // Editing the items is only offered when there is no source column, because only then do
        // the entries live in the control's own DynSynapseComboBox rows.
        if(((DynControlTag)auswahl.Tag).DynContentSource.Length == 0)
        {
          ControlCm.MenuItems.Add(zaehler++,ControlMi5);
          ControlCm.MenuItems.Add(zaehler++,new MenuItem(Sprachtools.Translate("-")));
        }
        ControlCm.MenuItems.Add(zaehler++,ControlMi9);
        ControlCm.MenuItems.Add(zaehler++,ControlMi7);
        ControlCm.MenuItems.Add(zaehler++,ControlMi8);
        ControlCm.MenuItems.Add(zaehler++,new MenuItem(Sprachtools.Translate("-")));
      }

      // Font, font colour and colour reset are added last for every clicked control, after any
      // type-specific entries.
      if (auswahl != null)
      {
        // Immer anhängen
        ControlCm.MenuItems.Add(ControlMi2);
        ControlCm.MenuItems.Add(ControlMi3);
        ControlCm.MenuItems.Add(ControlMi4b);
      }
    }
    #endregion

    #region SetControlSettings
    private void SetControlSettings(Control control)
    {
      // Centres the new control on helppoint and then keeps it inside the field. Left ends up
      // between 5 and Width-Width-5, and top is at least 20. A 96×23 button at point (10,10) first
      // gets left -38 and top -1, then is moved to (5,20).
      control.Left= helppoint.X-(control.Width/2);
      control.Top = helppoint.Y-(control.Height/2);
      if(control.Top>this.Height-control.Height)
        control.Top=this.Height-control.Height-5;
      if(control.Top<20)
        control.Top=20;
      if(control.Left>this.Width-control.Width-5)
        control.Left=this.Width-control.Width-5;
      if(control.Left<5)
        control.Left=5;
      control.Font=defaultfont;
      setDefaultControlColor(control);
      this.Controls.Add(control);
      control.MouseDown += new MouseEventHandler(Mouse_Down);
      control.MouseMove += new MouseEventHandler(Mouse_Move);
      control.MouseUp += new MouseEventHandler(Mouse_Up);
      // The tag must exist before insertDynSyn, which writes the new row ID into it.
      control.Tag=new DynControlTag();
      insertDynSyn(control);
      // A tag ID of -1 after insertDynSyn means the control is treated as not saved, so it is
      // disposed instead of staying in the field.
      if (((DynControlTag)control.Tag).DynSynapseID == -1)
        control.Dispose();
    }
    #endregion

    #region NewControls
    private void newButton_Click(Object sender, EventArgs e)
    {
      FenvitoButton button= new FenvitoButton();
      button.ContextMenu=ControlCm;
      button.Text=Sprachtools.Translate("Neuer Button");
      button.Width=96;
      button.Height=23;
      // Placement and saving happen before renaming. The rename dialog then stores the chosen
      // caption and a size fitted to it through updateDynSyn.
      SetControlSettings(button);
      renameControl(button);
    }

    private void newLabel_Click(Object sender, EventArgs e)
    {
      FenvitoLabel label= new FenvitoLabel();
      label.ContextMenu=ControlCm;
      label.Text=Sprachtools.Translate("Neues Label");
      label.Width=75;
      label.Height=16;
      SetControlSettings(label);
      renameControl(label);
    }

    /// <summary>
    /// New combo boxes start editable and unprotected according to isProtected. The items are bound
    /// to the control's own DynSynapseComboBox rows, and aDynControlConfig "0" makes them load as
    /// an editable DropDown later on.
    /// </summary>
    private void newEditableComboBox_Click(Object sender, EventArgs e)
    {
      DynEditableComboBox tempcbox = new DynEditableComboBox();
      tempcbox.ContextMenu=ControlCm;
      tempcbox.Protected=isProtected;
      tempcbox.Width=150;
      tempcbox.Height=23;
      SetControlSettings(tempcbox);
      if (FindForm() is FenvitoBaseForm)
        tempcbox.ContentChanged+=new EventHandler(((FenvitoBaseForm)FindForm()).DatensatzWurdeVerändert);
      tempcbox.SetContent("Elemente",Benutzerverwaltung.User.Current.Datenbankverbindung, "DynSynapseComboBox","ComboBoxID",((DynControlTag)tempcbox.Tag).DynSynapseID.ToString(),"ID","aContent","WHERE ComboBoxID=" + ((DynControlTag)tempcbox.Tag).DynSynapseID.ToString());
      Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE DynSynapse SET aDynControlConfig='0' WHERE DynSynapseID=" + ((DynControlTag)tempcbox.Tag).DynSynapseID.ToString());
    }

    /// <summary>
    /// A check box gets a caption, so it goes through the rename dialog like buttons and labels.
    /// Its caption is saved as well because insertDynSyn and updateDynSyn include FenvitoCheckBox.
    /// </summary>
    private void newCheckBox_Click(Object sender, EventArgs e)
    {
      FenvitoCheckBox temp = new FenvitoCheckBox();
      temp.ContextMenu = ControlCm;
      temp.Protected = isProtected;
      temp.Text=Sprachtools.Translate("Neue CheckBox");
      temp.Width=150;
      temp.Height=23;
      SetControlSettings(temp);
      if (FindForm() is FenvitoBaseForm)
        temp.ContentChanged+=new EventHandler(((FenvitoBaseForm)FindForm()).DatensatzWurdeVerändert);
      renameControl(temp);
    }

    private void newTextBox_Click(Object sender, EventArgs e)
    {
      FenvitoTextBox tempbox=new FenvitoTextBox();
      tempbox.ContextMenu=ControlCm;
      tempbox.Protected=isProtected;
      tempbox.Width=150;
      tempbox.Height=23;
      SetControlSettings(tempbox);
      if (FindForm() is FenvitoBaseForm)
        tempbox.ContentChanged+=new EventHandler(((FenvitoBaseForm)FindForm()).DatensatzWurdeVerändert);
      // Stores the box's current MaxLength in aDynControlConfig, so that LoadDynamicField gives
      // the reloaded box the same limit.
      Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE DynSynapse SET aDynControlConfig='" + tempbox.MaxLength.ToString() + "' WHERE DynSynapseID=" + ((DynControlTag)tempbox.Tag).DynSynapseID.ToString());
    }

    private void newIntegerTextBox_Click(Object sender, EventArgs e)
    {
      IntegerTextBox tempbox=new IntegerTextBox();
      tempbox.ContextMenu=ControlCm;
      tempbox.Protected=isProtected;
      tempbox.Width=150;
      tempbox.Height=23;
      SetControlSettings(tempbox);
      if (FindForm() is FenvitoBaseForm)
        tempbox.ContentChanged+=new EventHandler(((FenvitoBaseForm)FindForm()).DatensatzWurdeVerändert);
      Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE DynSynapse SET aDynControlConfig='" + tempbox.MaxLength.ToString() + "' WHERE DynSynapseID=" + ((DynControlTag)tempbox.Tag).DynSynapseID.ToString());
    }

    private void newDecimalTextBox_Click(Object sender, EventArgs e)
    {
      DecimalTextBox tempbox=new DecimalTextBox();
      tempbox.ContextMenu=ControlCm;
      tempbox.Protected=isProtected;
      tempbox.Width=150;
      tempbox.Height=23;
      // These strings are parsed with the current culture. MaxValue is written back as text, and
      // LoadDynamicField later takes its decimal places from the part after the last comma.
      tempbox.MaxValue = Convert.ToDecimal("9999999999999999,99");
      tempbox.MinValue = Convert.ToDecimal("-9999999999999999,99");
      SetControlSettings(tempbox);
      if (FindForm() is FenvitoBaseForm)
        tempbox.ContentChanged+=new EventHandler(((FenvitoBaseForm)FindForm()).DatensatzWurdeVerändert);
      Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE DynSynapse SET aDynControlConfig='" + tempbox.MaxValue.ToString() + "' WHERE DynSynapseID=" + ((DynControlTag)tempbox.Tag).DynSynapseID.ToString());
    }

    private void newFenvitoDatePicker_Click(Object sender, EventArgs e)
    {
      DynDatePicker temp = new DynDatePicker();
      temp.ContextMenu=ControlCm;
      temp.Protected=isProtected;
      temp.Width=90;
      temp.Height=22;
      SetControlSettings(temp);
      if (FindForm() is FenvitoBaseForm)
        temp.ContentChanged+=new EventHandler(((FenvitoBaseForm)FindForm()).DatensatzWurdeVerändert);
    }

    private void newFenvitoTimePicker_Click(Object sender, EventArgs e)
    {
      FenvitoTimePicker temp  = new FenvitoTimePicker();
      temp.ContextMenu=ControlCm;
      temp.Protected=isProtected;
      temp.Width=60;
      temp.Height=21;
      SetControlSettings(temp);
      if (FindForm() is FenvitoBaseForm)
        temp.ContentChanged+=new EventHandler(((FenvitoBaseForm)FindForm()).DatensatzWurdeVerändert);
    }

    private void newFenvitoRichTextBox_Click(Object sender, EventArgs e)
    {
      FenvitoRichTextBox tempbox=new FenvitoRichTextBox();
      // The shared control menu is merged into the rich text box's own existing menu instead of
      // replacing it, so the box's built-in entries stay available.
      tempbox.ContextMenu.MergeMenu (ControlCm);
      tempbox.Protected=isProtected;
      tempbox.Text = Sprachtools.Translate("");
      tempbox.Width=100;
      tempbox.Height=100;
      SetControlSettings(tempbox);
    }

    private void newDynControl_Click(object sender, EventArgs e)
    {
        // The clicked item is a MenuItemIc. Its Text is the DLL name without extension, and its
        // Path is the folder with a trailing backslash, so "Pie" in a Charts folder loads
        // Charts\Pie.dll as type Pie.Pie.
        MenuItemIc auswahl = (MenuItemIc)sender;
        object temp = null;
        try
        {
            temp = ObjectSupport.LoadDLLFromPathWithoutAppDomain(auswahl.Path + auswahl.Text + ".dll", auswahl.Text + "." + auswahl.Text);
        }
        catch(Exception ex)
        {
            FenvitoEvents.Notification(ex);
        }
        if (temp != null)
        {
            try
            {
                if (!(temp is Control ))
                    throw new InvalidCastException(Sprachtools.Translate("Das Objekt \"{0}\" konnte nicht geladen werden\r\nda es kein Steuerelement ist.", auswahl.Text));
                if (!(temp is UserControl))
                    throw new InvalidCastException(Sprachtools.Translate("Das Objekt \"{0}\" konnte nicht geladen werden\r\nda es ist nicht vom Typ \"UserControl\" ist.", auswahl.Text));
                if (!(temp is Fenvito.Interfaces.IUserControl))
                    throw new InvalidCastException(Sprachtools.Translate("Das Steuerelement \"{0}\" konnte nicht geladen werden\r\nda es das Interface \"IUserControl\" nicht implementiert.", auswahl.Text));

                Control control = (Control) temp;

                // New plugins that support protection start with the field's current Protected
                // state.
                if (temp is WindowsControlLibrary.IProtectableControl)
                    ((WindowsControlLibrary.IProtectableControl)temp).Protected = isProtected;

                // The plugin is registered in userControls before it is placed, so RecordChanged
                // and SaveRecord see it as soon as it exists.
                userControls.Add(temp);
                SetControlSettings(control);
                // aPfad is stored after the insert so that LoadDynamicField can find the DLL
                // again. Backslashes and single quotes are doubled for the SQL string literal.
                Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE DynSynapse SET aPfad='" + auswahl.Path.Replace("\\", "\\\\").Replace("'", "''") + "' WHERE DynSynapseID=" + ((DynControlTag)control.Tag).DynSynapseID);
            }
            catch (InvalidCastException ex)
            {
                MessageBox.Show(ex.Message, Sprachtools.Translate("Laden der DLL fehlgeschlagen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Eine entsprechende Datei wurde gefunden es handelte sich jedoch nicht um ein gültiges Control"));
            }
        }
    }
    #endregion

    #region Relocate,Resize,Rename
    /// <summary>
    /// Move, resize and delete are exclusive modes. Starting any of them turns the other two off
    /// and brings back their normal captions. Menu items are recreated and put back at their fixed
    /// indices instead of being renamed.
    /// </summary>
    private void relocate_Click(Object sender, EventArgs e)
    {
      resize = false;
      BoxCm.MenuItems.Remove(BoxMi5);
      BoxMi5 = new MenuItem(Sprachtools.Translate("Größe ändern"), new EventHandler(resize_Click));
      BoxCm.MenuItems.Add(3,BoxMi5);
      dispose = false;
      BoxCm.MenuItems.Remove(BoxMi7);
      BoxMi7 = new MenuItem(Sprachtools.Translate("Elemente löschen"), new EventHandler(delete_Click));
      BoxCm.MenuItems.Add(5,BoxMi7);
      if(!relocate)
      {
        // While moving is active, the caption shows the mode in blue. Mouse_Move makes a pressed
        // control follow the cursor, and Mouse_Up saves the new position.
        relocate = true;
        BoxCm.MenuItems.Remove(BoxMi3);
        BoxMi3 = new MenuItem(Sprachtools.Translate("Elemente verschieben beenden"), new EventHandler(relocate_Click));
        BoxCm.MenuItems.Add(2,BoxMi3);
        this.ForeColor=Color.Blue;
        this.Text = Sprachtools.Translate("Elemente verschieben");
      }
      else
      {
        relocate = false;
        BoxCm.MenuItems.Remove(BoxMi3);
        BoxMi3 = new MenuItem(Sprachtools.Translate("Elemente verschieben"), new EventHandler(relocate_Click));
        BoxCm.MenuItems.Add(2,BoxMi3);
        this.Text = Sprachtools.Translate("");
      }
    }
      
    /// <summary>
    /// Works like relocate_Click, but switches resizing on or off. It turns moving and deleting off
    /// and swaps the item at index 3.
    /// </summary>
    private void resize_Click(Object sender, EventArgs e)
    {
      relocate = false;
      BoxCm.MenuItems.Remove(BoxMi3);
      BoxMi3 = new MenuItem(Sprachtools.Translate("Elemente verschieben"), new EventHandler(relocate_Click));
      BoxCm.MenuItems.Add(2,BoxMi3);
      dispose = false;
      BoxCm.MenuItems.Remove(BoxMi7);
      BoxMi7 = new MenuItem(Sprachtools.Translate("Elemente löschen"), new EventHandler(delete_Click));
      BoxCm.MenuItems.Add(5,BoxMi7);
      if(!resize)
      {
        resize = true;
        BoxCm.MenuItems.Remove(BoxMi5);
        BoxMi5 = new MenuItem(Sprachtools.Translate("Größe ändern beenden"), new EventHandler(resize_Click));
        BoxCm.MenuItems.Add(3,BoxMi5);
        this.ForeColor=Color.Blue;
        this.Text = Sprachtools.Translate("Größe ändern");
      }
      else
      {
        resize = false;
        BoxCm.MenuItems.Remove(BoxMi5);
        BoxMi5 = new MenuItem(Sprachtools.Translate("Größe ändern"), new EventHandler(resize_Click));
        BoxCm.MenuItems.Add(3,BoxMi5);
        this.Text = Sprachtools.Translate("");
      }
    }
    
    private void rename_Click(object sender, EventArgs e)
    {
      // The context menu's SourceControl is the control that was right-clicked, so one shared menu
      // item can act on any placed control.
      MenuItem mi = (MenuItem)sender;
      ContextMenu mymenu = mi.GetContextMenu();
      Control t =  mymenu.SourceControl;
      renameControl(t);
    }

    private void renameControl(Control t)
    {
      // Opens a modal dialog owned by the form, filled with the current text. An empty result
      // keeps the old caption and saves nothing.
      ControlDialog controlDialog = new ControlDialog(t.Text);
      Form myForm = FindForm();
      myForm.AddOwnedForm (controlDialog);
      controlDialog.ShowDialog();
      if (controlDialog.getTextBox () != "")
      {
        t.Text = controlDialog.getTextBox();
        // The control is resized to the measured text. Labels get 2 extra pixels and height 16;
        // other controls get 20 extra pixels and height 23. Text measured at 61.7 pixels gives a
        // button width of 81.
        Graphics gx = CreateGraphics();
        StringFormat textformat = StringFormat.GenericDefault;
        SizeF strsize = gx.MeasureString(t.Text,t.Font,-1,textformat);
        gx.Dispose();
        if (t is Label)
        {
          t.Width = (int)strsize.Width + 2;
          t.Height = 16;
        }
        else
        {
          t.Width = (int)strsize.Width + 20;
          t.Height = 23;
        }

        // Uses the same edge limits as the placement of new controls, so a caption that became
        // wider cannot push the control out of the field.
        if(t.Top > this.Height - t.Height)
          t.Top = this.Height - t.Height - 5;
        if(t.Top < 20)
          t.Top = 20;
        if(t.Left>this.Width-t.Width-5)
          t.Left=this.Width-t.Width-5;
        if(t.Left<5)
          t.Left=5;
        
        updateDynSyn(t);
      }
    }
    #endregion

    #region Delete
    /// <summary>
    /// Like the other mode switches, this turns moving and resizing off. While deleting is active,
    /// releasing the left button over a placed control deletes it in Mouse_Up. The caption turns
    /// red as a warning.
    /// </summary>
    private void delete_Click(object sender, EventArgs e)
    {
      relocate = false;
      BoxCm.MenuItems.Remove(BoxMi3);
      BoxMi3 = new MenuItem(Sprachtools.Translate("Elemente verschieben"), new EventHandler(relocate_Click));
      BoxCm.MenuItems.Add(2,BoxMi3);
      resize = false;
      BoxCm.MenuItems.Remove(BoxMi5);
      BoxMi5 = new MenuItem(Sprachtools.Translate("Größe ändern"), new EventHandler(resize_Click));
      BoxCm.MenuItems.Add(3,BoxMi5);
      if(!dispose)
      {
        dispose = true;
        BoxCm.MenuItems.Remove(BoxMi7);
        BoxMi7 = new MenuItem(Sprachtools.Translate("Elemente löschen beenden"), new EventHandler(delete_Click));
        BoxCm.MenuItems.Add(5,BoxMi7);
        this.Text = Sprachtools.Translate("Elemente löschen");
        this.ForeColor=Color.Red;
      }
      else
      {
        dispose = false;
        BoxCm.MenuItems.Remove(BoxMi7);	
        BoxMi7 = new MenuItem(Sprachtools.Translate("Elemente löschen"), new EventHandler(delete_Click));
        BoxCm.MenuItems.Add(5,BoxMi7);
        this.Text = Sprachtools.Translate("");
        this.ForeColor=Color.Blue;
      }
    }
    #endregion

    #region Mouse_Move/Up/Down
    /// <summary>
    /// Wird verwendet um die größe der Steuerelemente zu verändern und um die Optik in den 
    /// ggf. neu geladenen Modus anzpassen.
    /// </summary>
    private void Mouse_Down(Object sender, MouseEventArgs e)
    {
      // Only the left button sets mousepress. Mouse_Move acts only while it is set, and Mouse_Up
      // clears it.
      if(e.Button == MouseButtons.Left)
        mousepress=true;
      Control temp = (Control)sender;
      if (resize)
      {
        if(temp!=null)
        {
          if(temp is UserControl)
          {
            // UserControls are not resized by dragging. In resize mode the cursor is moved to
            // their bottom-right corner instead, converted from field coordinates to screen
            // coordinates.
            Cursor.Position=PointToScreen(new Point(temp.Left+temp.Width,temp.Top+temp.Height));
          }
        }
      }
    }

    /// <summary>
    /// Wird zum verschieben der Steuerelemente benutzt.
    /// </summary>
    private void Mouse_Move(Object sender, MouseEventArgs e)
    {
      // Moving and resizing only react while the left button is held after a Mouse_Down on this
      // control. Plugin UserControls are left out of resizing here.
      Control temp = (Control)sender;
      if(relocate)
      {
        if(mousepress)
        {
          relocate_Control(temp);
        }
      }
      else if(resize)
      {
        if(mousepress)
        {
          if(temp!=null)
          {
            if(!(temp is UserControl ))
            {
              resize_Control(temp);
            }
          }
        }
      }
    }

    /// <summary>
    /// Deletkiert, Bestätigt längen, oder aktiviert ein bestimmtes Steuerelement.
    /// </summary>
    private void Mouse_Up(Object sender, MouseEventArgs e)
    {
      // The event coordinates are relative to the control. The release counts as over it when X is
      // in 0..Width and Y in 0..Height, both ends included.
      Control temp = (Control)sender;
      if(e.Button == MouseButtons.Left)
      {
        mousepress=false;

        bool mouseOver=false;
        if(e.X>=0 && e.X<=temp.Width && e.Y>=0 && e.Y<=temp.Height)
        {
          mouseOver=true;
        }
        //Für den Löschmodus
        try
        {
          // Deleting removes the form's change handlers and the userControls entry, then delDynSyn
          // deletes the row and disposes the control. Any exception shows a notification and
          // leaves the control in place.
          if (dispose) 
          {
            if (mouseOver)
            {
              if (FindForm() is FenvitoBaseForm)
                ((FenvitoBaseForm)FindForm()).ChangedHandlerDeinstallieren(temp);
              userControls.Remove(temp);
              delDynSyn(temp);
            }
          }
        }
        catch (Exception)
        {
          FenvitoEvents.Notification(Sprachtools.Translate("Das Element konnte nicht gelöscht werden. Bitte versuchen Sie es über das Customizing-Menü."));
        }
        
        //Zum Aktivieren der user-controls
        if(!relocate&!resize&!dispose)
          if(mouseOver && temp is FenvitoButton)
          {
            // Outside all three modes, a left click released over a button runs its synapse, both
            // in customizing mode and at runtime. The return skips the saving steps below.
            StartDLL(temp);
            return;
          }

        //Für den Verschiebemodus
        if (relocate)
        {
          // Keeps the moved control at least 5 pixels from the sides and the bottom and 20 from
          // the top, then saves the new position.
          if(temp.Left < 5)
            temp.Left=5;
          if(temp.Left > this.Width-temp.Width-5)
            temp.Left = this.Width-temp.Width-5;
          if(temp.Top > this.Height-temp.Height-5)
            temp.Top = this.Height - temp.Height-5;
          if(temp.Top < 20)
            temp.Top = 20;
          updateDynSyn(temp);
        }
        else if(resize && !(temp is UserControl))
        {
          //Für den Vergrößern/Verkleinern Modus
          if(temp is ComboBox && temp.Width<30)
            temp.Width = 30;
          else if(temp.Width < 20)
            temp.Width = 20;
          // The size is kept between the minimums (30 wide for combo boxes, 20 for the rest, 20
          // high) and the field edges minus 5. In a field 400 wide, a control at left 350 can be
          // at most 45 wide.
          if(temp.Width > this.Width-temp.Left-5)
            temp.Width = this.Width-temp.Left-5;
          if(temp.Height < 20)
            temp.Height = 20;
          if(temp.Height > this.Height - temp.Top - 5)
            temp.Height = this.Height - temp.Top - 5;
          updateDynSyn(temp);
        }
      }
    }
		
    /// <summary>
    /// Steuert die Position. Wird direkt von der Mouse_Move Methode gesteuert.
    /// Verwendet den Hilfspunkt um ein relatives Verschieben der Steuerelemente zu gewährleisten.
    /// </summary>
    /// <param name="control">Das bestimmte Steuerelement welches verschoben werden soll.</param> 
    private void relocate_Control(Control control)
    {
      // The control is centred on the cursor, so dragging a 96-pixel button with the cursor at x
      // 200 sets its left edge to 152.
      helppoint =  PointToClient(Cursor.Position);
      control.Left = helppoint.X-(control.Width/2);
      control.Top = helppoint.Y-(control.Height/2);
    }

    /// <summary>
    /// Steuert die größe. Wird direkt von der Mouse_Move Methode gesteuert.
    /// Verwendet den Hilfspunkt um ein relatives änderen der Größe der Steuerelemente zu gewährleisten.
    /// </summary>
    /// <param name="control">Das bestimmte Steuerelement welches vergrößert oder verkleinert werden soll.</param> 
    private void resize_Control(Control control)
    {
      // The bottom-right corner follows the cursor, with the width and height measured from the
      // control's top-left corner.
      helppoint =  PointToClient(Cursor.Position);
      int width=control.Width; //Damit die funktion this.Refresh; aufgerufen wird erforderlich!
      control.Width=helppoint.X-control.Left;
      control.Height=helppoint.Y-control.Top;
      if(control is ComboBox && control.Width<width)
      {
        Refresh();
      }
    }
    #endregion

    #region Contextmenünachrichten verarbeiten
    private void refont_Click(Object sender, EventArgs e)
    {
      MenuItem mi = (MenuItem)sender;
      ContextMenu mymenu = mi.GetContextMenu();
      Control sourceControl = mymenu.SourceControl;
      // If the dialog is cancelled, fd.Font is still the font it started with, so the control
      // keeps its font. The row is still written again afterwards.
      using (FontDialog fd = new FontDialog())
      {
        fd.Font = sourceControl.Font;
        fd.ShowDialog();
        sourceControl.Font = fd.Font;
      }
      // Only buttons and labels are resized to their text. An exact FenvitoLabel gets 2 extra
      // pixels, everything else 20, and the height is never below 23.
      if(sourceControl is FenvitoButton || sourceControl is FenvitoLabel)
      {
        Graphics gx = CreateGraphics();
        StringFormat textformat = StringFormat.GenericDefault;
        SizeF strsize = gx.MeasureString(sourceControl.Text, sourceControl.Font, -1, textformat);
        gx.Dispose();
        if(sourceControl.GetType() == typeof(FenvitoLabel))
          sourceControl.Width = (int)strsize.Width+2;
        else
          sourceControl.Width = (int)strsize.Width+20;
        sourceControl.Height = (int)strsize.Height;
        if(sourceControl.Height < 23)
          sourceControl.Height = 23;
      }
      if(sourceControl.Top > this.Height - sourceControl.Height)
        sourceControl.Top = this.Height - sourceControl.Height-5;
      if(sourceControl.Top < 20)
        sourceControl.Top = 20;
      if(sourceControl.Left>this.Width-sourceControl.Width-5)
        sourceControl.Left=this.Width-sourceControl.Width-5;
      if(sourceControl.Left<5)
        sourceControl.Left=5;
      updateDynSyn(sourceControl);
    }

    /// <summary>
    /// Diese Methode öffnet den Dialog für die Bearbeitung der Einträge dieser ComboBox.
    /// </summary>
    /// <param name="sender">Das Menu welches eine Änderung vornehmen lässt.</param>
    /// <param name="e">Die Ereignisargumente. Hier ist sie jedoch ohne Bedeutung.</param>
    private void editElementsInComboBox(object sender, EventArgs e)
    {
      ((DynEditableComboBox)((MenuItem)sender).GetContextMenu().SourceControl).ShowEditDialog();
    }

    /// <summary>
    /// Re-implementation of Contextmenü method to change colors
    /// </summary>
    private void repaint_Click(object sender, EventArgs e)
    {
      MenuItem mi = (MenuItem)sender;
      ContextMenu mymenu = mi.GetContextMenu();
      Control sourceControl = mymenu.SourceControl;
      // The using covers only the following if, so a new colour is applied only when the sender is
      // ControlMi3. A cancelled dialog keeps the old colour, because cd.Color starts as that
      // colour. The row is saved in either case.
      using (ColorDialog cd = new ColorDialog())
      if(mi == ControlMi3)
      {
        cd.Color = sourceControl.ForeColor;
        cd.ShowDialog();
        sourceControl.ForeColor = cd.Color;
      }

      updateDynSyn(sourceControl);
    }

    private void restorecolor_Click(object sender, EventArgs e)
    {
      MenuItem mi = (MenuItem)sender;
      ContextMenu mymenu = mi.GetContextMenu();
      Control sourceControl = mymenu.SourceControl;

      // Restores the default colours for this kind of control and saves them. The default colours
      // are system colours, which are stored as "SC:" names.
      setDefaultControlColor(sourceControl);
      updateDynSyn(sourceControl);
    }

    private void setDefaultControlColor(Control control)
    {
      // Input controls get the window colours and all others the control colours, which matches
      // how new controls are coloured in SetControlSettings(Control).
      if(control is FenvitoTextBox || control is IntegerTextBox || control is DecimalTextBox || control is FenvitoRichTextBox || control is DynEditableComboBox)
      {
        control.ForeColor = System.Drawing.SystemColors.WindowText;
        control.BackColor = System.Drawing.SystemColors.Window;
      }
      else
      {
        control.ForeColor = System.Drawing.SystemColors.ControlText;
        control.BackColor = System.Drawing.SystemColors.Control;
      }
    }
    #endregion

    #region Fenvito Steuerelement verarbeitung
    /// <summary>
    /// Hier erfolgt der Aufruf der Synapsen für User-Steuerelemente.
    /// </summary>
    private void StartDLL(Object sender)
    {
      // Event-style overload that casts the sender and forwards to the Control version.
      Control t = (Control)sender;
      StartDLL(t);
    }
    private void StartDLL(Control control)
    {
      // A missing tag or a negative ID, such as the -1 of a failed insert, shows a notification
      // and runs nothing.
      if (control.Tag == null || ((DynControlTag)control.Tag).DynSynapseID < 0)
      {
        FenvitoEvents.Notification(Sprachtools.Translate("Das Element ist ungültig"));
        return;
      }
      // Runs only when both tag strings are filled and the synapse is enabled. The source is used
      // as the DLL path and the destination as the type name. Any load, cast or Execute failure is
      // reported, not thrown.
      if (((DynControlTag)control.Tag).DynContentDestination.Length > 0 && ((DynControlTag)control.Tag).DynContentSource.Length > 0 && ((DynControlTag)control.Tag).SynapseEnabled)
      {
        string dllPath= ((DynControlTag)control.Tag).DynContentSource;
        string modul= ((DynControlTag)control.Tag).DynContentDestination;
        ISynapse syn = null;
        try
        {
          syn = (ISynapse)ObjectSupport.LoadDLLFromPathWithoutAppDomain(dllPath, modul);
          // The synapse receives the form's current Record, so the form must be an IBaseForm.
          syn.Execute(((IBaseForm)this.FindForm()).Record);
        }
        // Entweder Modul ist ungültig, oder es ist nicht von Synapse abgeleitet...
        catch (Exception ex)
        {
          FenvitoEvents.Notification(ex);
        }
      }
    }
    /// <summary>
    /// Konvertiert eine Farbe in den Datenbankstring <code>aARGB...</code>.
    /// Erkannt werden SystemColor und HexDez.
    /// </summary>
    private string ConvertColor(Color color)
    {
      // System colours become "SC:" plus their name. Every other colour becomes eight hex digits:
      // alpha 255 with blue 255 gives "0xFF0000FF". Named non-system colours such as Color.Red are
      // stored as hex as well. getColor reads both forms back.
      if (color.IsSystemColor) return "SC:" + color.Name;
      else return "0x" + color.ToArgb().ToString("X8");
    }

    /// <summary>
    /// Speichert die Elemente aus dem aktuellen DynamischenFeld in die Datenbank.
    /// </summary>
    /// <param name="b">Das Steuerelement, das hinzugefügt wurde.</param>
    private int insertDynSyn(Control b)
    {
      try
      {
        // The insert and the following update run in one transaction. Any exception rolls both
        // back and returns -1, which SetControlSettings(Control) treats as a failed save.
        dbConn.BeginTransaction();

        Control helper = Parent;
        string key = "";
        // Works out the same tab page key as LoadDynamicField, so the new row is found again when
        // the form is loaded next time.
        while(!(helper is Form))
        {
          if (helper is TabPage)
          {
            key = helper.Text;
            break;
          }
        
          helper = helper.Parent;
        }
        string formular = "";
        string modul = "";

        Form myForm = FindForm();
        formular = myForm.GetType().Name;
        modul = myForm.GetType().Module.ToString().Substring(0, myForm.GetType().Module.ToString().LastIndexOf("."));
        String font = b.Font.Name + separator + b.Font.Size + separator + b.Font.Bold + separator +
          b.Font.Italic + separator + b.Font.Underline + separator + b.Font.Strikeout;
        // The caption is saved here only for exact System.Windows.Forms.Button, FenvitoLabel and
        // FenvitoCheckBox types. updateDynSyn, which runs right after and tests with "is Button",
        // also stores captions of derived buttons.
        int id = dbConn.InsertValues_ID("DynSynapse",
                    new Parameter("aTabControlGuid", tabControl == null ? "" : tabControl.ControlGuid.ToString()),
                    new Parameter("aBeschriftung", (b.GetType() == typeof(System.Windows.Forms.Button) || b.GetType() == typeof(FenvitoLabel) || b.GetType() == typeof(FenvitoCheckBox))? b.Text:""),
                    new Parameter("links", b.Left),
                    new Parameter("oben", b.Top),
                    new Parameter("aTyp", b.GetType().Name),
                    new Parameter("aName", b.Name),
                    new Parameter("aModul", modul),
                    new Parameter("aFormular", formular),
                    new Parameter("aKartei", key),
                    new Parameter("aDynControlModul", ""),
                    new Parameter("aDynControlPK", ""),
                    new Parameter("aDynControlDestination", ""),
                    new Parameter("aDynControlSource", ""),
                    new Parameter("aDynControlConfig", ""),
                    new Parameter("aBeschreibung", ""),
                    new Parameter("horizontal", b.Width),
                    new Parameter("vertikal", b.Height),
                    new Parameter("aSchriftart", font),
                    new Parameter("aARGBSchrift", ConvertColor(b.ForeColor)),
                    new Parameter("aARGBHintergrund", ConvertColor(b.BackColor)));


        //in der Datenbank wird nun die Id als Name aufgelistet
        b.Name = b.GetType().Name + id;
        ((DynControlTag)b.Tag).DynSynapseID = id;
        // This persists the ID-based name, for example "FenvitoButton42", together with the
        // geometry and colours.
        updateDynSyn (b);


        // The commit makes the new row and its ID-based name visible together.
        dbConn.Commit();
        return id;        
      }
      catch (Exception)
      {
        dbConn.Rollback();
        FenvitoEvents.Notification(Sprachtools.Translate("Das Element konnte nicht gespeichert werden"));
        return -1;
      }
    }

    /// <summary>
    /// Überarbeitet die Elemente im aktuellen DynamischenFeld und speichert sie in die Datenbank.
    /// </summary>
    /// <param name="b">Das Steuerelement, das hinzugefügt wurde.</param>
    private void updateDynSyn(Control b)
    {
      // Rewrites the caption, position, name, size, font and colours. The type, module, form, tab
      // key and binding columns stay as they are. Controls that show data store an empty caption,
      // because their text comes from the record.
      string font = b.Font.Name + separator + b.Font.Size + separator + b.Font.Bold + separator +
        b.Font.Italic + separator + b.Font.Underline + separator + b.Font.Strikeout;
      dbConn.UpdateValues("DynSynapse", "DynSynapseID = " + ((DynControlTag)b.Tag).DynSynapseID,
        new Parameter("aBeschriftung", (b is System.Windows.Forms.Button || b.GetType() == typeof(FenvitoLabel) || b.GetType() == typeof(FenvitoCheckBox)) ? b.Text : ""),
        new Parameter("links", b.Left),
        new Parameter("oben", b.Top),
        new Parameter("aName", b.Name),
        new Parameter("horizontal", b.Width),
        new Parameter("vertikal", b.Height),
        new Parameter("aSchriftart", font),
        new Parameter("aARGBSchrift", ConvertColor(b.ForeColor)),
        new Parameter("aARGBHintergrund", ConvertColor(b.BackColor)));
    }

    /// <summary>
    /// <para>Entfernt das Steuerelement aus der Datenbank.</para>
    /// </summary>
    /// <param name="b">Das Steuerelement.</param>
    private void delDynSyn(Control b)
    {
        // Deletes the row, and for combo boxes also their own item rows. Dispose then takes the
        // control out of the field.
        dbConn.DeleteRow("DynSynapse", "DynSynapseID = " + ((DynControlTag)b.Tag).DynSynapseID);
        if (b is ComboBox)
          Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM DynSynapseComboBox WHERE ComboBoxID=" + ((DynControlTag)b.Tag).DynSynapseID.ToString());
        b.Dispose();
    }
    #endregion

    #region Aktivieren Methoden
    public void setAktuellesObjekt(object obj)
    {
        // Stores the object and then starts every synapse on this tab page whose row has
        // aAktivierung 'Automatisch'.
        aktobj = obj;
        Form myForm = FindForm();

        Control helper = Parent;
        string key = "";
        while (!(helper is Form))
        {
            if (helper is TabPage)
            {
                key = helper.Text;
                break;
            }

            helper = helper.Parent;
        }

        string sqlStr = "SELECT * FROM DynSynapse where " +
          "aModul = '" + myForm.GetType().Module.ToString().Substring(0, myForm.GetType().Module.ToString().LastIndexOf(".")) + "'" +
          " and aFormular = '" + myForm.GetType().Name + "'" +
          " and aKartei = '" + key.Replace("'", "''") + "'" +
          " and aAktivierung = 'Automatisch'";
        FenvitoDataTable zdt = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, sqlStr);

        // For each matching row, every child control is checked. This cast expects every child to
        // carry a DynControlTag.
        while (!zdt.EOF)
        {
            foreach (Control c in Controls)
                if (((DynControlTag)c.Tag).DynSynapseID == zdt.GetInt32("dynSynapseID"))
                    StartDLL(c);
            zdt.Next();
        }
    }
    #endregion

    #region Dynamisch Erstelle Methoden.
    /// <summary>
    /// Erstellt in Abhängigkeit von den Ordnern und deren Unterordnern, die in dem angegebenem Pfad vorhanden sind eine Vielzahl von Unterordnern.
    /// Wird innerhalb der LoadDllStrings-Methode aufgerufen.
    /// </summary>
    /// <param name="path">Bestimmter Pfad der abgesucht werden soll.</param>
    /// <param name="mi">Das MenuItem welchem ein Unterordner zugefügt werden soll.</param>
    private void SucheUnterordner(string path, MenuItem mi)
    {
        // Recursive. Each subfolder becomes a submenu named after the folder, with its own
        // subfolder menus first and then its DLLs. Submenus that end up with no entries are not
        // added, so a chain of empty folders leaves no trace.
        foreach (string files in System.IO.Directory.GetDirectories(path, "*"))
        {
            MenuItem mi3 = new MenuItem(files.Substring(files.LastIndexOf("\\") + 1));
            SucheUnterordner(files, mi3);
            foreach (String dllfile in System.IO.Directory.GetFiles(files, "*.dll"))
            {
                string sNameOfDynTabDll = dllfile;
                // Keeps the text between the last backslash and the last dot, so a path ending in
                // \Charts\Pie.dll gives "Pie".
                sNameOfDynTabDll = sNameOfDynTabDll.Substring(sNameOfDynTabDll.LastIndexOf("\\") + 1, sNameOfDynTabDll.LastIndexOf(".") - sNameOfDynTabDll.LastIndexOf("\\") - 1);
                // The folder is stored with a trailing backslash, so newDynControl_Click can join
                // it directly with the DLL name.
                MenuItemIc mi2 = new MenuItemIc(sNameOfDynTabDll, files + "\\", new EventHandler(newDynControl_Click));
                mi3.MenuItems.Add(mi2);
            }
            if (mi3.MenuItems.Count > 0)
                mi.MenuItems.Add(mi3);
        }
    }

    /// <summary>
    /// Erstellt eine Grafische Abbildung aller Controls welche innerhalb der Methode angegebenen Ordner zu finden sind.
    /// </summary>
    /// <param name="mi">Das MenuItem, dem die gefundenen Steuerelemente hinzugefügt werden.</param>
    private void LoadDllStrings(MenuItem mi)
    {
        // The scan runs once per field instance. The flag is also set when the folder is missing,
        // so a folder created later only shows up in a new instance.
        if (dllStringsInitialized) return;
        if (System.IO.Directory.Exists(pfad))
        {
            // Subfolder menus come first, followed by DLLs directly in the plugin folder. A
            // disabled placeholder appears when nothing was found or the folder does not exist.
            SucheUnterordner(pfad, mi);
            foreach (String dllfile in System.IO.Directory.GetFiles(pfad, "*.dll"))
            {
                string sNameOfDynTabDll = dllfile;
                sNameOfDynTabDll = sNameOfDynTabDll.Substring(sNameOfDynTabDll.LastIndexOf("\\") + 1, sNameOfDynTabDll.LastIndexOf(".") - sNameOfDynTabDll.LastIndexOf("\\") - 1);
                MenuItemIc mi2 = new MenuItemIc(sNameOfDynTabDll, pfad, new EventHandler(newDynControl_Click));
                mi.MenuItems.Add(mi2);
            }
            if (mi.MenuItems.Count == 0)
            {
                MenuItem item = new MenuItem(Sprachtools.Translate("Keine Steuerelemente gefunden"));
                item.Enabled = false;
                mi.MenuItems.Add(item);
            }
        }
        else
        {
            MenuItem item = new MenuItem(Sprachtools.Translate("Pfad nicht gefunden"));
            item.Enabled = false;
            mi.MenuItems.Add(item);
        }
        dllStringsInitialized = true;
    }
    #endregion

    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged (e);

      // Shows the warning only on the first time the field becomes visible, only if it was not
      // initialized, and only while a user is logged in. firsttime is cleared at the first showing
      // in any case.
      if (this.Visible)
      {
        if (!initialized)
              if(firsttime && Benutzerverwaltung.User.Current != null)
                  MessageBox.Show(Sprachtools.Translate("Das Element {0} wurde nicht initialisiert. Bitte wenden sie sich an VALNEFEN.", this.Text));
        firsttime = false;
      }
    }

    public bool isInitialized{
      get { return initialized; }
    }
    /// <summary>
    /// The value is passed to every direct child that supports protection. The add handlers also
    /// use it as the starting state for new input controls.
    /// </summary>
    public bool Protected
    {
      get {return isProtected;}
      set 
      {
        isProtected=value;
        foreach(Control c in Controls)
          if(c is WindowsControlLibrary.IProtectableControl)
            ((WindowsControlLibrary.IProtectableControl)c).Protected=value;
      }
    }

    #region RecordChanged
    /// <summary>
    /// Übergibt neue Datensätze an die individuellen Steuerelemente, falls es welche gibt.
    /// </summary>
    /// <param name="record"></param>
    public void RecordChanged(object record)
    {
      // Passes the record to each plugin in the order they were added. The first exception stops
      // the loop, so later plugins do not get the record, and shows a warning.
      try
      {
        foreach(IUserControl iuc in userControls)
          iuc.RecordChanged(record);
      }
      catch(Exception ex)
      {
        MessageBox.Show(Sprachtools.Translate("Das individuelle Steuerelement \"{0}\" hat einen Fehler veruhrsacht:\r\n\r\n{1}", ex.Source, ex.Message), ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }
    #endregion
    #region Dynamische Steuerelemente Konfigurieren
    /// <summary>
    /// <para>Öffnet den ControlDialog für das aktuelle Control.</para>
    /// <para>Entscheidendes Merkmal ist das Menu, welches es aufgerufen hat.
    /// Dieses verwendet die Methode zum öffen des ControlDialog.</para>
    /// <para>Der Dialog steht bereit für alle Controls und muss dort nur aufgerufen werden.</para>
    /// </summary>
    /// <param name="sender">Das Menü welches den Dialog aufruft.</param>
    /// <param name="e">Argumente die mitgegeben werden. Werden hier nicht verwendet.</param>
    public void dynControlConfiguration(object sender, EventArgs e)
    {
      // Opens the modal configuration dialog for the control the shared menu was opened on.
      MenuItem mi = (MenuItem)sender;
      ContextMenu mymenu = mi.GetContextMenu();
      Control sourceControl = mymenu.SourceControl;
      DynControlConfigDialog cd = new DynControlConfigDialog(sourceControl);
      cd.ShowDialog();
    }
    #endregion

    #region Kommunikation mit den Synapsen
    /// <summary>
    /// Stellt eine Connection zum Synpaseupdate-Dialog dar.
    /// </summary>
    /// <param name="sender">Das aufgeufte Kontextmenü.</param>
    /// <param name="e">Die Ereignisargumente.</param>
    private void selectSynapse(object sender, EventArgs e)
    {
      // Hands the clicked button's DynControlTag to the synapse dialog and disposes the dialog
      // when it closes.
      MenuItem mi = (MenuItem)sender;
      ContextMenu mymenu = mi.GetContextMenu();
      Control sourceControl = mymenu.SourceControl;
      using (DynControlContentSynapseDialog dccsDialog = new DynControlContentSynapseDialog((DynControlTag)sourceControl.Tag))
      {
        dccsDialog.ShowDialog();
      }
    }
    #endregion

    #region Kommunikation mit der Datenbank
    /// <summary>
    /// Überprüft bevor der Datenziel-Dialog aufgerufen wird, ob der aktuelle
    /// Datensatz noch ungespeicherte Änderungen hat. In diesem Fall wird ein Hinweis
    /// angezeigt und abgebrochen.
    /// </summary>
    private void selectDynControlDestination(object sender, EventArgs e)
    {
      // Stops with a message while the record has unsaved changes. The false argument opens the
      // dialog in destination mode, and afterwards the column cache is marked as stale.
      if (saveModifiedRecordBeforeColumnConfigMessage())
        return;

      MenuItem mi = (MenuItem)sender;
      ContextMenu mymenu = mi.GetContextMenu();
      Control sourceControl = mymenu.SourceControl;
      using (DynControlContentSelectDialog dccsDialog = new DynControlContentSelectDialog(false, (IBaseForm)FindForm(), this, sourceControl, tableName))
      {
        dccsDialog.ShowDialog();
        availableColumsChanged = true;
      }
    }

    /// <summary>
    /// Überprüft bevor der Datenquellen-Dialog aufgerufen wird, ob der aktuelle
    /// Datensatz noch ungespeicherte Änderungen hat. In diesem Fall wird ein Hinweis
    /// angezeigt und abgebrochen.
    /// </summary>
    private void selectDynControlSource(object sender, EventArgs e)
    {
      if (saveModifiedRecordBeforeColumnConfigMessage())
        return;

      MenuItem mi = (MenuItem)sender;
      ContextMenu mymenu = mi.GetContextMenu();
      Control sourceControl = mymenu.SourceControl;

      using (DynControlContentSelectDialog dccsDialog = new DynControlContentSelectDialog(true, (IBaseForm)FindForm(), this, sourceControl, tableName))
      {
        dccsDialog.ShowDialog();
        availableColumsChanged = true;
        // Only an exact DynEditableComboBox has its items rebound after the source changes. With a
        // source column, items come from the entity table through tableName and tablePK without an
        // add prompt. Without one, they come from the combo box's own rows with the prompt on.
        if (sourceControl.GetType() == typeof(DynEditableComboBox))
        {
          DynEditableComboBox tempBox = (DynEditableComboBox)sourceControl;
          if (((DynControlTag)tempBox.Tag).DynContentSource.Length > 0)
          {
            tempBox.FragenObHinzufügen = false;
            tempBox.SetContent(this, "Elemente", Benutzerverwaltung.User.Current.Datenbankverbindung, tableName, tablePK, ((DynControlTag)tempBox.Tag).DynContentSource);
          }
          else
          {
            tempBox.FragenObHinzufügen = true;
            tempBox.SetContent("Elemente", Benutzerverwaltung.User.Current.Datenbankverbindung, "DynSynapseComboBox", "ComboBoxID", ((DynControlTag)tempBox.Tag).DynSynapseID.ToString(), "ID", "aContent", "WHERE ComboBoxID=" + ((DynControlTag)tempBox.Tag).DynSynapseID.ToString());
          }
          try
          {
            tempBox.FillComboBox();
          }
          catch
          {
            // tolerable Fehler
          }
        }
      }
    }

    /// <summary>
    /// Überprüft bevor der Spaltenkonfigurationsdialog aufgerufen wird, ob der aktuelle
    /// Datensatz noch ungespeicherte Änderungen hat. In diesem Fall wird ein Hinweis
    /// angezeigt und abgebrochen.
    /// </summary>
    public void configColumns(object sender, EventArgs e)
    {
      // Uses the same unsaved-record guard. The column dialog may change the table's columns, so
      // the cache is marked as stale afterwards.
      if (saveModifiedRecordBeforeColumnConfigMessage())
        return;

      new DynControlContentSelectDialog((IBaseForm)FindForm(), tableName, this).ShowDialog();
      availableColumsChanged = true;
    }

    /// <summary>
    /// Soll die Speicheranmeldung für den Konfigurationsdialog der fkt Steuerelemente kapseln. 
    /// </summary>
    /// <returns>true, wenn der aktuelle Datensatz noch ungespeicherte Änderungen hat</returns>
    private bool saveModifiedRecordBeforeColumnConfigMessage()
    {
      // Blocks only when the form's Record implements IDatensatz and reports Modified. Records of
      // other types never block the dialogs.
      if ((((IBaseForm)FindForm()).Record is IDatensatz) && ((IDatensatz)((IBaseForm)FindForm()).Record).Modified)
      {
        MessageBox.Show(Sprachtools.Translate("Vor dem Konfigurieren der Spalten muss der aktuelle Datensatz gespeichert werden."), Sprachtools.Translate("Modifizierter Datensatz"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        return true;
      }
      return false;
    }
    #endregion
    #region Daten laden...
    public void MaskenLaden(int id)
    {
      try
      {
        dbConn.EnableExceptions();
        // Selects the entity row whose primary key equals id. The id is a number written into the
        // statement, so no quoting is needed.
        using (DataReaderEx datareader = dbConn.getResultReaderEx("SELECT * FROM " + tableName + " WHERE " + tablePK + "=" + id.ToString()))
        {
          while (datareader.Read())
          {
            foreach (Control c in Controls)
            {
              // Every child must have a non-null Tag; a null Tag throws, and the outer catch ends
              // the whole load with an error box. Buttons are skipped, because their tag strings
              // describe a synapse, not a column.
              if (c.Tag.GetType() == typeof(DynControlTag) && !(c is FenvitoButton))
              {
                string feldname = ((DynControlTag)c.Tag).DynContentDestination;
                if (feldname.Length > 0)
                {
                  try
                  {
                    // A destination column that no longer exists throws MissingFieldException. The
                    // catch below turns this into one warning per control, and the other controls
                    // are still filled.
                    if (ColumnExists(((DynControlTag)c.Tag).DynContentDestination))
                    {
                      string dbColumn = ((DynControlTag)c.Tag).DynContentDestination;
                      if (c is FenvitoDatePicker)
                      {
                        // A null value leaves a date picker or check box unchanged, while a time
                        // picker gets a null Text. Everything else receives the column as a
                        // string.
                        if (dbColumn != null && ((DataRecordEx)datareader).GetString(dbColumn) != null)
                          ((FenvitoDatePicker)c).Value=((DataRecordEx)datareader).GetDateTime(dbColumn);
                      }
                      else if (c is FenvitoTimePicker)
                      {
                        if (dbColumn != null)
                        {
                          if (((DataRecordEx)datareader).GetString(dbColumn) != null)
                            ((FenvitoTimePicker)c).DateTime=((DataRecordEx)datareader).GetDateTime(dbColumn);
                          else
                            ((FenvitoTimePicker)c).Text=null;
                        }
                      }
                      else if (c is FenvitoCheckBox)
                      {
                        if (dbColumn != null && ((DataRecordEx)datareader).GetString(dbColumn) != null)
                          ((FenvitoCheckBox)c).Checked=((DataRecordEx)datareader).GetBoolean(dbColumn);
                      }
                      else
                      {
                        // generic, handles TextBoxes, ComboBoxes and Labels
                        if (dbColumn != null)
                          c.Text=((DataRecordEx)datareader).GetString(dbColumn);
                        else
                          c.Text = Sprachtools.Translate("");
                      }
                    }
                    else
                      throw new MissingFieldException();
                  }
                  catch (MissingFieldException)
                  {
                    // The warning shows the column name without CustomColumnPrefix, and its title
                    // names the control's ID.
                    MessageBox.Show(Sprachtools.Translate("Die Spalte \"{0}\" ist in dieser Tabelle nicht vorhanden!", ((DynControlTag)c.Tag).DynContentDestination.Substring(Customizing.Base.CustomColumnPrefix.Length)), Sprachtools.Translate("Steuerelement {0}", ((DynControlTag)c.Tag).DynSynapseID.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }
    #endregion
    #region ... und speichern
    public bool SaveRecord()
    {
      object value;
      // Values are handed to the form's Customizing object, which holds the record being saved.
      // Columns that are missing are skipped without a message.
      Customizing.Base cust = ((IBaseForm)FindForm()).Customizing;
      foreach (Control c in Controls)
      {
        if (c.Tag.GetType() == typeof(DynControlTag))
        {
          string feldname = ((DynControlTag)c.Tag).DynContentDestination;
          if (feldname.Length > 0)
          {
            if (ColumnExists(((DynControlTag)c.Tag).DynContentDestination))
            {
              // A date picker gives FenvitoValue, a decimal box its Value and a check box a bool.
              // Every other control gives its Text.
              if (c is FenvitoDatePicker)
                value = ((FenvitoDatePicker)c).FenvitoValue;
              else
                if (c is DecimalTextBox)
                  value = ((DecimalTextBox)c).Value;
                else if (c is FenvitoCheckBox)
                  value = ((FenvitoCheckBox)c).Checked;
                else
                  value = c.Text;

              cust.SetItemValue(feldname, value);
            }
          }
        }
      }

      try
      {
        // Plugins are asked after the built-in controls, and the first one that returns false ends
        // the save with false. Values already passed to Customizing stay set.
        foreach (IUserControl iuc in userControls)
          if (!iuc.SaveRecord())
            return false;
      }
      catch (Exception ex)
      {
        // Shows the plugin error, then throws a new Exception carrying its source and message, so
        // the caller sees the save as failed.
        MessageBox.Show(Sprachtools.Translate("Das individuelle Steuerelement \"{0}\" hat einen Fehler veruhrsacht:\r\n\r\n{1}", ex.Source, ex.Message), ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        throw new Exception(Sprachtools.Translate("{0}: {1}", ex.Source, ex.Message));
      }

      return true;
    }
    #endregion

    #region MenuItemIc Class
    /// <summary>
    /// Menu entry that remembers the folder of the DLL named by its Text. SucheUnterordner and
    /// LoadDllStrings create it, and newDynControl_Click reads both values.
    /// </summary>
    private class MenuItemIc : MenuItem {
      public string Path;
      public MenuItemIc(string text, string path, EventHandler eventHandler) : base(text, eventHandler)
      {
        Path=path;
      }
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
    }
    #endregion

    public bool ColumnExists(string columnName)
    {
      // The column list is reloaded only when it is marked as stale, which is true at the start
      // and after each configuration dialog. Other calls use the cached names.
      if(availableColumsChanged)
      {
        availableColums.Clear();
        // SHOW COLUMNS returns one row per column, and the Field value of each row is the column
        // name.
        using (DataReaderEx datareader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SHOW COLUMNS FROM " + tableName))
        {
          while (datareader.Read())
          {
            availableColums.Add(((DataRecordEx)datareader).GetString("Field"));
          }
        }
        availableColumsChanged = false;
      }
      // The comparison is exact and case-sensitive: with a cached "cust_Note",
      // ColumnExists("cust_note") returns false.
      return availableColums.Contains(columnName);
    }

    /// <summary>
    /// Setzt und liest den Wert, ob sich an der Anzahl/Namen der Spalten etwas geändert hat.
    /// </summary>
    public bool AvailableColumsChanged
    {
        // Setting it to true from outside forces the next ColumnExists call to read the column
        // list again.
        get { return availableColumsChanged; }
        set { availableColumsChanged = value; }
    }
  }
}
