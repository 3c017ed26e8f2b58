/*
 * Base form for terminal masks that links form controls to change tracking on a record and to
 * list-view context menus. Derived forms must override Datensatz and MaskenLaden, which throw
 * outside design mode. ChangedHandlerInstallieren subscribes DatensatzWurdeVerändert to
 * content-changeable controls. Each change passes the isLoading, editiermodus and pageflag checks
 * before the record is marked modified. LeereMaskeLaden and SetEditable walk the control tree
 * recursively to empty or protect fields. Only the constructor that takes a license type and role
 * creates the permission set that Dispose releases.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using Fenvito.Globalization;
using CallaTia;

namespace Terminal.BaseForm
{
	public class TerminalBaseForm : Form
	{
		private ImageList imageList;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Bearbeitungsmodus für die Formularfelder.
		/// </summary>
		protected bool editiermodus = false;
		/// <summary>
		/// Markiert das Laden der Controls via dem Model
		/// </summary>
		protected bool isLoading = false;

		/// <summary>
		/// When true, content changes are not reported to the record even in edit mode.
		/// </summary>
		protected bool pageflag = false;

		protected Benutzerverwaltung.User user;
		/// <summary>
		/// Standard-Datenbankverbindung des angemeldeten Benutzers.
		/// </summary>
		protected DB_Connection dbConn;

		private LizenzTyp lizenzTyp = LizenzTyp.Terminal;
		private string rolle = "80";
		private DatensatzPermSet dsPermSet;
        public static FenvitoTastenBelegung TastenBelegung = new FenvitoTastenBelegung();

		public TerminalBaseForm()
		{
			InitializeComponent();
            if (DesignMode)
				return;
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
		}

        public TerminalBaseForm(LizenzTyp lztp, string Rolle)
		{
			InitializeComponent();
			this.lizenzTyp = lztp;
			this.rolle = Rolle;

			this.user = Benutzerverwaltung.User.Current;
			dbConn = this.user.Datenbankverbindung;

            // The permission set is built only here; the parameterless constructor leaves it null,
            // so PermSet returns null for such forms.
            this.dsPermSet = new DatensatzPermSet(this.rolle, this.lizenzTyp, false);
        }

        protected override void Dispose(bool disposing)
        {
            // The permission set is released whatever the value of disposing, while components is
            // disposed only when disposing is true.
            if (this.dsPermSet != null)
            {
                this.dsPermSet.Dispose();
            }
            // Clean up any resources being used.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        protected int AddImageToImageList(Image img)
        {
            imageList.Images.Add(img);
            // The return value is the index of the appended image, usable as an ImageIndex; with
            // three images already present the new one gets index 3.
            return imageList.Images.Count - 1;
        }

        protected LizenzTyp LizenzTyp
        {
            get { return this.lizenzTyp; }
        }

        protected string Rolle
        {
            get { return this.rolle; }
        }

        public DatensatzPermSet PermSet
        {
            get { return this.dsPermSet; }
        }

        /// <summary>
        /// Reads the overridable Datensatz, so it throws the same NotImplementedException when a
        /// derived form does not override it.
        /// </summary>
        public IDatensatz GetDatensatz()
        {
            return Datensatz;
        }
        
        /// <summary>
        /// Ist die Maske im Editiermodus?
        /// </summary>
        public bool IsEditiermodus
        {
            get
            {
                return editiermodus;
            }
        }

        protected virtual IDatensatz Datensatz
        {
            // Derived forms must override this to return the current record; the base returns null
            // only in design mode. The change handlers and OnAutoLeaveEditmode read it anew on
            // each call.
            get
            {
                if (DesignMode)
                    return null;
                throw new NotImplementedException(Sprachtools.Translate("Überschreiben Sie diese Methode und geben Sie den aktuellen IDatensatz zurück"));
            }
        }

        /// <summary>
        /// Diese Methode lädt die Daten in die Eingabefelder der Maske.
        /// </summary>
        protected virtual void MaskenLaden()
        {
            if (DesignMode)
                return;
            throw new NotImplementedException(Sprachtools.Translate("Überschreiben Sie diese Methode um den aktuellen Datensatz anzuzeigen"));
        }

        public void GotFocusHandlerInstallieren(Control ctrl, EventHandler eventHandler)
        {
            // Covers the control and every descendant present at call time; controls added later
            // get no handler, and calling twice subscribes twice.
            ctrl.GotFocus += eventHandler;
            foreach (Control child in ctrl.Controls)
                GotFocusHandlerInstallieren(child, eventHandler);
        }

        public void LostFocusHandlerInstallieren(Control ctrl, EventHandler eventHandler)
        {
            ctrl.LostFocus += eventHandler;
            foreach (Control child in ctrl.Controls)
                LostFocusHandlerInstallieren(child, eventHandler);
        }

        private static Form mainWindow;

        public static Form MainWindow
        {
            get { return mainWindow; }
            set { mainWindow = value; }
        }

        /// <summary>
        /// Verwirft alle nicht-gespeicherten Änderungen an dem Datensatz
        /// </summary>
        protected virtual void Verwerfen()
        {
            throw new NotImplementedException();
        }

        protected virtual void OnAutoLeaveEditmode()
        {
            // Only records that support locking leave edit mode here; others are left unchanged.
            if (Datensatz is ILockableDatensatz)
                ((ILockableDatensatz)Datensatz).LeaveEditmode();
        }

        protected virtual void SetEditable(Control c, bool editable)
        {
            IProtectableControl pc;
            // A child that is an IProtectableControl gets Protected set to the inverse of
            // editable, and its own children are not visited; other children are searched
            // recursively. The container c itself is never changed.
            foreach (Control child in c.Controls)
            {
                if ((pc = child as IProtectableControl) != null)
                    pc.Protected = !editable;
                else
                    SetEditable(child, editable);
            }
        }

        protected virtual void LeereMaskeLaden(Control container)
        {
            isLoading = true;
            bool tmpEdiert = editiermodus;
            // Edit mode is off while fields are emptied, so ContentChanged events raised by
            // clearing fail the edit-mode check in DatensatzWurdeVerändert and do not mark the
            // record modified; the saved value is restored at the end.
            editiermodus = false;
            foreach (Control c in container.Controls)
            {
                if (c is IEmptyableControl)
                    ((IEmptyableControl)c).Empty();
                else if (c is ComboBox || c is TextBox || c is RichTextBox)
                {
                    c.Text = Sprachtools.Translate("");
                    if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDownList)
                        ((ComboBox)c).SelectedIndex = -1;
                }
                else if (c is CheckBox)
                    ((CheckBox)c).Checked = false;
                else if (c is TreeView)
                    ((TreeView)c).Nodes.Clear();
                // Children are visited even when their parent was just emptied, but DataGrid and
                // SuchPanel subtrees are left as they are.
                if (!(c is DataGrid) && !(c is SuchPanel))
                    LeereMaskeLaden(c);
            }
            editiermodus = tmpEdiert;
            isLoading = false;
        }

        protected void ChangedHandlerInstallieren(Control container)
        {
            // A SuchPanel and everything inside it is skipped.
            if (container is SuchPanel)
                return;

            IContentchangeableControl cc = container as IContentchangeableControl;
            // A content-changeable control gets the handler and its children are not searched;
            // each install call adds another subscription, so installing twice makes one change
            // fire the handler twice.
            if (cc != null)
                cc.ContentChanged += new EventHandler(DatensatzWurdeVerändert);
            else
                foreach (Control c in container.Controls)
                    ChangedHandlerInstallieren(c);
        }

        protected void ChangedHandlerDeinstallieren(Control container)
        {
            if (container is SuchPanel)
                return;

            IContentchangeableControl cc = container as IContentchangeableControl;
            // Removing through a new delegate works because delegates compare equal by target and
            // method; removing one that is not subscribed does nothing.
            if (cc != null)
                cc.ContentChanged -= new EventHandler(DatensatzWurdeVerändert);
            // Unlike installation, removal also descends into the children of content-changeable
            // controls.
            foreach (Control c in container.Controls)
                ChangedHandlerDeinstallieren(c);
        }

        /// <summary>
        /// Behandlungsroutine für ein Object, das ContentChanged implementiert (and therefore IContentchangeableControl)
        /// </summary>
        protected void DatensatzWurdeVerändert(object sender, EventArgs e)
        {
            // For example, changes raised while LeereMaskeLaden runs, or while pageflag is set,
            // are ignored.
            if (!isLoading && editiermodus && !pageflag)
                DatensatzWurdeVerändert();
        }

        protected virtual void DatensatzWurdeVerändert()
        {
            // Only the first change calls SetModified; later changes find Modified already set.
            if (Datensatz != null && !Datensatz.Modified)
                Datensatz.SetModified();
        }

        /// <summary>
        /// Registriert Kontextmenü-Handler für die ListView
        /// </summary>
        /// <param name="lv">Zu registrierendes ListView</param>
        public void RegisterListView(ListView lv)
        {
            // All three events lead to OnContextMenuAnpassen, giving a derived form one place to
            // adjust its context menu.
            lv.MouseUp += new MouseEventHandler(ActiveListView_MouseUp);
            lv.DoubleClick += new EventHandler(ActiveListView_DoubleClick);
            lv.KeyDown += new KeyEventHandler(ActiveListView_KeyDown);
        }
        private void ActiveListView_MouseUp(object sender, MouseEventArgs e)
        {
            // The cast throws for a plain ListView, so only FenvitoListView instances may be
            // registered.
            FenvitoListView lv = (FenvitoListView)sender;

            if (e.Button == MouseButtons.Right)
                BeforeShowContextMenu(lv);
        }
        private void ActiveListView_KeyDown(object sender, KeyEventArgs e)
        {
            FenvitoListView lv = (FenvitoListView)sender;

            // KeyData includes modifier keys, so only the plain menu key matches.
            if (e.KeyData == System.Windows.Forms.Keys.Apps)
                BeforeShowContextMenu(lv);
        }
        private void ActiveListView_DoubleClick(object sender, EventArgs e)
        {
            FenvitoListView lv = (FenvitoListView)sender;

            // A double click with nothing selected is treated like a context-menu request.
            if (lv.SelectedItems.Count == 0)
            {
                BeforeShowContextMenu(lv);
            }
        }
        private void BeforeShowContextMenu(FenvitoListView lv)
        {
            OnContextMenuAnpassen(lv);
        }
        /// <summary>
        /// Hier sollte die derzeitige Sichtbarkeit angepasst werden
        /// </summary>
        /// <param name="lv"></param>
        protected virtual void OnContextMenuAnpassen(FenvitoListView lv)
        {
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList = new ImageList(this.components);
            this.imageList.ImageSize = new Size(16, 16);
            this.imageList.TransparentColor = Color.Transparent;
            this.AutoScaleBaseSize = new Size(6, 14);
            this.ClientSize = new Size(1016, 741);
            this.Font = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Pixel);
            this.Name = "TerminalBaseForm";
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
