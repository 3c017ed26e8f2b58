/*
 * Keeps one process-wide undo and redo history for changes made while a Fertigungsauftrag is being
 * edited. Callers record a change as one or more IUndoRedo entries through UndoRedoLog.Log, which
 * wraps them with the order's ID in an UndoRedoObjekt, pushes it on Stack.Undo and empties
 * Stack.Redo. UndoRedoLog.Undo and Redo pop from one stack, replay the entry inside a transaction
 * on the current user's database connection, and on success push it onto the other stack. Each
 * stack keeps at most 100 entries and can merge its top entries for one order, so that they are
 * undone as one step.
 */
using System;
using System.Collections;
using PPS.Fertigungsaufträge;
using PPS.Planung;
using Fenvito.Globalization;
using PPS.Planung.Technologien;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
	using Zeitobjekt = PPS.Planung.Zeitobjekt; // not the chart's Zeitobjekt of PPS.Planung.Kapazitätsplanung
    public class UndoRedoLog
    {
        /// <summary>
        /// Never instantiated: every member is static and works on Stack.Undo and Stack.Redo.
        /// </summary>
        private UndoRedoLog()
        { }

        /// <summary>
        /// Reverts the newest logged step against auftrag, which must be in edit mode. On an empty
        /// stack Pop returns null, and that case throws here.
        /// </summary>
        public static void Undo(Fertigungsaufträge.Fertigungsauftrag auftrag)
        {
            if (auftrag.Editiermodus == false)
            {
                throw new ApplicationException(Sprachtools.Translate("{0} befindet sich nicht im Bearbeiten-Modus!", auftrag.VolleNummer));
            }

            UndoRedoObjekt obj = Stack.Undo.Pop();
            if (obj == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Rückgängigmachen (Undo) nicht möglich."));
            }

            try
            {
                obj.Undo(auftrag);
            }
            catch (Exception ex)
            {
                // The popped entry is not put back. The rest of the undo history is dropped before
                // the exception is passed on, and Redo is left unchanged.
                Stack.Undo.ResetAll();
                throw ex;
            }

            // Only a step that replayed without error moves to Redo, where Redo can reapply it.
            Stack.Redo.Push(obj);
        }

        /// <summary>
        /// Mirror of Undo. It takes from Redo, reapplies the step and moves it back onto Undo; on
        /// failure it clears the remaining redo history instead.
        /// </summary>
        public static void Redo(Fertigungsaufträge.Fertigungsauftrag auftrag)
        {
            if (auftrag.Editiermodus == false)
            {
                throw new ApplicationException(Sprachtools.Translate("{0} befindet sich nicht im Bearbeiten-Modus!", auftrag.VolleNummer));
            }

            UndoRedoObjekt obj = Stack.Redo.Pop();
            if (obj == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Wiederholen (Redo) nicht möglich."));
            }

            try
            {
                obj.Redo(auftrag);
            }
            catch (Exception ex)
            {
                Stack.Redo.ResetAll();
                throw ex;
            }
            Stack.Undo.Push(obj);
        }

        public static bool CanRedo
        {
            get
            {
                return !Stack.Redo.stackLeer;
            }
        }

        public static bool CanUndo
        {
            get
            {
                return !Stack.Undo.stackLeer;
            }
        }

        public static void Log(ArrayList undoRedoObjekte, int faID)
        {
            Stack.Undo.Push(new UndoRedoObjekt(undoRedoObjekte, faID));
            // A newly logged change invalidates whatever was undone before, so every Log call
            // empties Redo.
            Stack.Redo.ResetAll();
        }
        public static void Log(IUndoRedo undoRedoObjekt, int faID)
        {
            Stack.Undo.Push(new UndoRedoObjekt(undoRedoObjekt, faID));
            Stack.Redo.ResetAll();
        }

        public static void ResetAll()
        {
            Stack.Undo.ResetAll();
            Stack.Redo.ResetAll();
        }

        /// <summary>
        /// Merges the top count Undo entries into one step; see Stack.Join for when merging stops.
        /// </summary>
        public static void JoinUndo(int count)
        {
            Stack.Undo.Join(count);
        }

        public static int NextRedoAuftragID
        {
            get
            {
                if (Stack.Redo.stackLeer)
                {
                    // 0 means nothing can be redone.
                    return 0;
                }

                UndoRedoObjekt obj = Stack.Redo.Top();
                return obj.FertigungsaAuftragID;
            }
        }

        public static int NextUndoAuftragID
        {
            get
            {
                if (Stack.Undo.stackLeer)
                {
                    return 0;
                }

                UndoRedoObjekt obj = Stack.Undo.Top();
                return obj.FertigungsaAuftragID;
            }
        }
    }

    class Stack
    {
        /// <summary>
        /// Both stacks are static, so all orders share one history; each entry carries its own
        /// order ID to tell them apart.
        /// </summary>
        internal static Stack Undo = new Stack();
        internal static Stack Redo = new Stack();

        ArrayList stack;

        private Stack()
        {
            stack = new ArrayList();
        }

        /// <summary>
        /// UndoRedoObjekte, die nicht rückgängigmachbar sind, können gelöscht werden, um
        /// zukünftige NullPointerExceptions zu vermeiden.
        /// 
        /// Die Länge des Stacks wird aktuell auf hoechsstens 100 gesetzt,
        /// da dies mehr als genug sein dürfte (bei 100 gibt es keinerlei Perfomance-Einbußen,
        /// erst ab ~100'000 Einträgen werden diese merkbar!).
        /// Gerade seltener genutzte Objekte (z.B. Kapazitätsplanung Einzelfertigung oder
        /// Fertigungsaufträge-Version o.ä.) nutzen dadurch deutlich weniger Speicher.
        /// </summary>
        internal void Push(UndoRedoObjekt objekt)
        {
            stack.Add(objekt);
            // Beyond 100 entries the bottom one, at index 0, is dropped. For example, the 101st
            // push discards the first logged step for good.
            if (stack.Count > 100)
            {
                stack.RemoveAt(0);
            }
        }

        /// <summary>
        /// Returns null instead of throwing when empty; UndoRedoLog turns that into its own
        /// message.
        /// </summary>
        internal UndoRedoObjekt Pop()
        {
            if (stack.Count == 0)
            {
                return null;
            }

            UndoRedoObjekt obj = (UndoRedoObjekt) stack[stack.Count - 1];
            stack.RemoveAt(stack.Count - 1);
            return obj;
        }

        internal UndoRedoObjekt Top()
        {
            if (stack.Count == 0)
            {
                return null;
            }

            return (UndoRedoObjekt) stack[stack.Count - 1];
        }

        private UndoRedoObjekt NextToTop()
        {
            if (stack.Count < 2)
            {
                return null;
            }

            return (UndoRedoObjekt) stack[stack.Count - 2];
        }

        /// <summary>
        /// Die obersten 'count' Elemente vom Stapel werden zusammengefasst.
        /// Sobald ein Konflikt auftaucht (gleichzeitige Änderung an einer Eigenschaft
        /// von zwei oder mehr Objekten), wird das Zusammenfassen der Elemente abgebrochen.
        /// Die bis dahin zusammengefassten Objekte bleiben bestehen.
        /// </summary>
        internal void Join(int count)
        {
            // Performs count - 1 pairwise merges: a count of 3 folds the top three entries into
            // one, and 0 or 1 does nothing. A refused merge leaves the pair as it was, so later
            // iterations are refused too.
            for (int i = 1; i < count && stack.Count > 1; i++)
            {
                Join();
            }
        }

        private void Join()
        {
            UndoRedoObjekt obj1 = Top();
            UndoRedoObjekt obj2 = NextToTop();

            if (obj1 == null || obj2 == null)
            {
                return;
            }

            // The older step's changes are appended after the newer one's, so the merged list runs
            // from newest to oldest. The older entry, second from the top, is then removed.
            if (obj1.Add(obj2))
            {
                stack.RemoveAt(stack.Count - 2);
            }
        }

        internal void ResetAll()
        {
            stack = new ArrayList();
        }

        internal bool stackLeer
        {
            get
            {
                return (stack.Count == 0);
            }
        }
    }

    /// <summary>
    /// One undo step: the IUndoRedo changes of one order, replayed together in a single
    /// transaction.
    /// </summary>
    class UndoRedoObjekt
    {
        private ArrayList undoRedoObjekte;
        private int fertigungsaAuftragID;

        public int FertigungsaAuftragID
        {
            get
            {
                return fertigungsaAuftragID;
            }
        }

        public UndoRedoObjekt(ArrayList undoRedoObjekte, int faID)
        {
            // ArrayList.Clone is shallow. Later changes to the caller's list do not alter this
            // step, but the IUndoRedo items themselves are shared.
            this.undoRedoObjekte = (ArrayList) undoRedoObjekte.Clone();
            this.fertigungsaAuftragID = faID;
        }

        public UndoRedoObjekt(IUndoRedo undoRedoObjekt, int faID)
        {
            undoRedoObjekte = new ArrayList();
            undoRedoObjekte.Add(undoRedoObjekt);
            this.fertigungsaAuftragID = faID;
        }

        /// <summary>
        /// Replays the entries front to back, which after a Join means the newest change first. An
        /// entry returning false raises an exception, and the transaction is rolled back before the
        /// exception is rethrown.
        /// </summary>
        public void Undo(Fertigungsaufträge.Fertigungsauftrag auftrag)
        {
            try
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

                foreach (IUndoRedo und in undoRedoObjekte)
                {
                    if (!und.Undo(auftrag))
                    {
                        throw new ApplicationException(Sprachtools.Translate("Rückgängigmachen (Undo) nicht möglich."));
                    }
                }
                Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception ex)
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                throw ex;
            }
        }

        public void Redo(Fertigungsaufträge.Fertigungsauftrag auftrag)
        {
            try
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

                // Back to front, so the oldest change comes first, the reverse of Undo. Reapplying
                // thus follows the order in which the changes were first made.
                for (int i = undoRedoObjekte.Count - 1; i >= 0; i--)
                {
                    IUndoRedo und = (IUndoRedo) undoRedoObjekte[i];
                    if (!und.Redo(auftrag))
                    {
                        throw new ApplicationException(Sprachtools.Translate("Wiederherstellen (Redo) nicht möglich."));
                    }
                }
                Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception ex)
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                throw ex;
            }
        }

        internal bool Add(UndoRedoObjekt anzufügendesObjekt)
        {
            // Steps of different orders are never merged; returning false leaves both unchanged.
            if (anzufügendesObjekt.fertigungsaAuftragID != this.fertigungsaAuftragID)
            {
                return false;
            }
            undoRedoObjekte.AddRange(anzufügendesObjekt.undoRedoObjekte);
            return true;
        }
    }

    /// <summary>
    /// Undo/redo entry for the Eigenleistung of one Arbeitsgang: it holds the Zeitobjekt from
    /// before and after a change and writes one of them back.
    /// </summary>
    public class EigenleistungZeitobjektUndoRedo : IUndoRedo
    {
        public EigenleistungZeitobjektUndoRedo(Zeitobjekt undo, Zeitobjekt redo, int arbeitsgangID)
        {
            this.arbeitsgangID = arbeitsgangID;
            this.undo = undo;
            this.redo = redo;
            // A new entry allows Undo first; after that, Undo and Redo must alternate.
            undoRedo = UNDO;
        }

        public const bool UNDO = true;
        public const bool REDO = false;

        private Zeitobjekt undo;
        private Zeitobjekt redo;
        private int arbeitsgangID;
        private bool undoRedo;

        #region IUndoRedo Member

        public bool Undo(PPS.Fertigungsaufträge.Fertigungsauftrag auftrag)
        {
            // Called out of turn, it returns false, which UndoRedoObjekt turns into an exception
            // and a rollback.
            if (undoRedo == REDO)
            {
                return false;
            }

            // Only direct sub-positions of the main position are searched, and only the first
            // Arbeitsgang position with a matching KomponentenID is changed.
            foreach (FertigungsauftragPosition p in auftrag.HauptPosition.UnterPositionen)
            {
                if (p.Typ == PositionsTyp.Arbeitsgang && p.KomponentenID == arbeitsgangID)
                {
                    Arbeitsgänge.Eigenleistung el = p.TechPosition.Arbeitsgang.Eigenleistung;
                    Zeitobjekt alt = el.Zeitobjekt;
                    el.Zeitobjekt = undo;
                    try
                    {
                        el.Save();
                    }
                    catch
                    {
                        // If saving fails, the previous Zeitobjekt is restored in memory and the
                        // state flag stays as it was.
                        el.Zeitobjekt = alt;
                        throw;
                    }

                    undoRedo = REDO;
                    return true;
                }
            }
            // No matching Arbeitsgang in this order, so nothing changes.
            return false;
        }

        public bool Redo(PPS.Fertigungsaufträge.Fertigungsauftrag auftrag)
        {
            if (undoRedo == UNDO)
            {
                return false;
            }

            foreach (FertigungsauftragPosition p in auftrag.HauptPosition.UnterPositionen)
            {
                if (p.Typ == PositionsTyp.Arbeitsgang && p.KomponentenID == arbeitsgangID)
                {
                    Arbeitsgänge.Eigenleistung el = p.TechPosition.Arbeitsgang.Eigenleistung;
                    Zeitobjekt alt = el.Zeitobjekt;
                    el.Zeitobjekt = redo;
                    try
                    {
                        el.Save();
                    }
                    catch
                    {
                        el.Zeitobjekt = alt;
                        throw;
                    }

                    undoRedo = UNDO;
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
