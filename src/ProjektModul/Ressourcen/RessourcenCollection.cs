/*
 * Typed list of Ressource objects that forwards each add, remove, lookup and index access to
 * BaseList of FenvitoBaseCollection.
 */
using System.Collections;
using Fenvito.Base;

namespace ProjektModul.Ressourcen {
    public class RessourcenCollection  : FenvitoBaseCollection {
        /// <summary>
        /// The internal constructor limits creation to code within this assembly.
        /// </summary>
        internal RessourcenCollection () { }


#region IList-Implementierung
		public void Add(Ressource an) {
			this.BaseList.Add(an);
		}
		public void Remove(Ressource an) {
			this.BaseList.Remove(an);
		}
		public void Clear() {
			this.BaseList.Clear();
		}
		public bool Contains(Ressource an) {
			return this.BaseList.Contains(an);
		}
		public int IndexOf(Ressource an) {
			return this.BaseList.IndexOf(an);
		}
		public Ressource this[int index] {
			get { return (Ressource)this.BaseList[index]; }
			set { this.BaseList[index] = value; }
		}
#endregion
	}
}
