/*
 * Describes a type by reflection for the export. It caches the type's public instance properties
 * and fields and records the type's full name in a path list shared with the caller. SetProperty
 * converts a string to a target type and writes it into the member found by SearchForProperty,
 * which checks properties before fields. SaveObjekt and SetQueryEditMode call the methods Save and
 * QueryEditmode on an instance by reflection.
 */
using System;
using System.Collections;
using WaWi.Datenbank;
using Fenvito.Globalization;
using WindowsControlLibrary;
using System.Reflection;
using XMLExport;

namespace XMLExport.Verarbeitung
{
	/// <summary>
	/// relevante Metadaten für Anzeige, Erstellung
	/// </summary>
	public class Metadaten
	{
		private System.Reflection.PropertyInfo[] _properties;
		private System.Reflection.FieldInfo[] _fields;
		private System.Type _typeInfo;
		/// <summary>
		/// Full names of the type chain: the parent types passed in, followed by this type.
		/// </summary>
		private System.Collections.ArrayList _felder;

		/// <summary>
		/// Initialisiert Instanz anhand vorhandenen Typen
		/// </summary>
		/// <param name="t"></param>
		public Metadaten(System.Type t, System.Collections.ArrayList parentTypes)
		{
			if(t == null)
			{
				throw new ArgumentException(Sprachtools.Translate("Keinen Typen übergeben"));
			}
			else
			{
				this._felder = new ArrayList();
				if(parentTypes != null)
				{
					// The passed list itself is used and extended, not copied. Example: a parent
					// list [A] and type B give [A, B] for both this instance and the caller.
					this._felder = parentTypes;
				}
				_felder.Add(t.FullName);               
				this.TypeInfo = t;
				this._properties = this.TypeInfo.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
				this._fields = this.TypeInfo.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
			}
		}
		public System.Reflection.PropertyInfo[] properties
		{
			get{return this._properties;}
		}
		public System.Reflection.FieldInfo[] fields
		{
			get{return this._fields;}
		}
		public ArrayList felder
		{
			get { return _felder;}
		}
		public Type TypeInfo
		{
			get { return _typeInfo; }
			set { _typeInfo = value; }
		}
		/// <summary>
		/// Setzt den Wert einer einfachen Eigenschaft bzw. eines Feldes
		/// </summary>
		public void SetProperty(string name, string wert, object o, Type t)
		{						
			// Conversion happens before the lookup, and uses the type t given by the caller, not
			// the type of the member found.
			object newValue = MappingNetToXMLDatatype.NetWerttypBestimmung(wert, t);
			MemberInfo mi = this.SearchForProperty(name);
			if(mi != null)
			{
				if(mi is PropertyInfo)
				{
					Type baseType = ((PropertyInfo)mi).PropertyType.BaseType;
					Type enumWrapperType = typeof(EnumWrapper);
					// Only members whose type TypeIsPrimitive accepts are written; any other
					// member is left unchanged without an error.
					if(MappingNetToXMLDatatype.TypeIsPrimitive(((PropertyInfo)mi).PropertyType))
					{
						((PropertyInfo)mi).SetValue(o, newValue, null);
					}
				}
				else if (mi is FieldInfo)
				{
					if (((FieldInfo)mi).FieldType.BaseType == typeof(EnumWrapper))
					{
						MethodInfo method  = ((FieldInfo)mi).FieldType.GetMethod("GetValues");
						ArrayList values = new ArrayList();
						values.Add(method.Invoke(o, null)); //Returns ArrayList []{o} (Returnwert einer beliebigen Methode)
						ArrayList test = (ArrayList)values[0];
					}

					if(MappingNetToXMLDatatype.TypeIsPrimitive(((FieldInfo)mi).FieldType))
					{
						((FieldInfo)mi).SetValue(o, newValue);
					}
				}
			}
		}
		/// <summary>
		/// findet Eigenschaft und gibt Objektinstanz zurück
		/// </summary>
		public MemberInfo SearchForProperty(string name)
		{
			// Exact, case-sensitive name; a property wins over a field of the same name; null when
			// neither exists.
			foreach(PropertyInfo pi in this._properties)
			{
				if(name.Equals(pi.Name))
				{
					return pi;
				}
			}
			foreach(FieldInfo fi in this._fields)
			{
				if(name.Equals(fi.Name))
				{
					return fi;
				}
			}
			return null;
		}
		/// <summary>
		/// Speichert instanzierte Datenbankobjekt
		/// </summary>
		public void SaveObjekt(object o)
		{
			MethodInfo saveMethod = this.TypeInfo.GetMethod("Save");
			try
			{
				saveMethod.Invoke(o, null);
			}
			catch(Exception ee)
			{
				// Exceptions from Save arrive wrapped by Invoke; the inner message is rethrown as
				// a plain Exception, and an exception without an inner one is rethrown unchanged.
				if(ee.InnerException == null)
				{
					throw;
				}
				throw new Exception(ee.InnerException.Message);
			}
		}
		/// <summary>
		/// Versetzt Datenbankobjekt, falls vorhanden in Editiermodus
		/// </summary>
		/// <param name="o"></param>
		public void SetQueryEditMode(object o)
		{
			MethodInfo q;
			try
			{
				// Looks for a parameterless QueryEditmode; if the lookup fails or no such method
				// exists, the object is left as it is.
				q = this.TypeInfo.GetMethod("QueryEditmode", new Type[0]);
			}
			catch
			{
				return;
			}
			if(q != null)
			{
				try 
				{
					q.Invoke(o, null);
				}
				catch(Exception ee)
				{
					// Only the message of the caught exception is passed on; for a failing
					// reflection call that is the wrapper's message.
					throw new Exception(ee.Message);
				}
			}
		}
	}
}
