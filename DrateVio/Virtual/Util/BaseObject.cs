/*
 * Gives derived classes a reflection-based Clone. It creates a new instance of the runtime type
 * and copies each public field, cloning values that implement ICloneable. List and dictionary
 * fields are then rebuilt so the copy owns its own collection, and their ICloneable elements are
 * cloned one by one. When the elements are BaseObjects, this gives a deep copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace DrateVio.Virtual.Util
{
    public abstract class BaseObject : ICloneable
    {
        public object Clone()
        {
            // The concrete type needs a public parameterless constructor. Only public fields are
            // visited, so auto-properties, whose backing fields are private, keep the values the
            // constructor gives them.
            object vp = Activator.CreateInstance(this.GetType());
            // Both field arrays come from the same type, so fi[count] is the same field as f on
            // the new instance.
            FieldInfo[] fi = vp.GetType().GetFields();
            int count = 0;
            foreach (FieldInfo f in this.GetType().GetFields())
            {
                // Strings implement ICloneable and IEnumerable, but Clone returns the same string
                // and they are neither IList nor IDictionary, so they end up shared.
                if (f.FieldType.GetInterface("ICloneable", true) != null)
                {
                    // A null ICloneable field is copied as null.
                    ICloneable cloneable = (ICloneable)f.GetValue(this);
                    fi[count].SetValue(vp, cloneable == null ? null : cloneable.Clone());
                }
                else
                    fi[count].SetValue(vp, f.GetValue(this));

                if (f.FieldType.GetInterface("IEnumerable", true) != null && f.GetValue(this) != null)
                {
                    IEnumerable objLista = (IEnumerable)f.GetValue(this);
                    Type l = fi[count].FieldType.GetInterface("IList", true);
                    Type d = fi[count].FieldType.GetInterface("IDictionary", true);
                    int x = 0;
                    if (l != null)
                    {
                        IList ListaClone = (IList)fi[count].GetValue(vp);
                        // The same reference means the field was copied shallowly, as happens with
                        // List<T>, which does not implement ICloneable. A new collection of the
                        // same runtime type is created so that the source and the copy do not
                        // share it.
                        if (ReferenceEquals(ListaClone, objLista))
                        {
                            ListaClone = (IList)Activator.CreateInstance(objLista.GetType());
                            foreach (object b in objLista)
                                ListaClone.Add(b);
                            fi[count].SetValue(vp, ListaClone);
                        }
                        // ICloneable items are replaced by their clones at the same index, and
                        // other items stay shared. An array implements both ICloneable and IList,
                        // so it arrives here already copied by Clone and only its elements are
                        // replaced.
                        foreach (object b in objLista)
                        {
                            if (b.GetType().GetInterface("ICloneable", true) != null)
                            {
                                ICloneable cloneableTmp = (ICloneable)b;
                                ListaClone[x] = cloneableTmp.Clone();
                            }
                            x++;
                        }
                    }
                    else if (d != null)
                    {
                        IDictionary ListaClone = (IDictionary)fi[count].GetValue(vp);
                        // Same approach as for lists: the dictionary is rebuilt entry by entry and
                        // its ICloneable values are cloned by key. Keys are never cloned.
                        if (ReferenceEquals(ListaClone, objLista))
                        {
                            ListaClone = (IDictionary)Activator.CreateInstance(objLista.GetType());
                            foreach (DictionaryEntry e in objLista)
                                ListaClone[e.Key] = e.Value;
                            fi[count].SetValue(vp, ListaClone);
                        }
                        x = 0;
                        foreach (DictionaryEntry b in objLista)
                        {
                            if (b.Value.GetType().GetInterface("ICloneable", true) != null)
                            {
                                ICloneable cloneableTmp = (ICloneable)b.Value;
                                ListaClone[b.Key] = cloneableTmp.Clone();
                            }
                            x++;
                        }
                    }
                }
                count++;
            }
            return vp;
        }
    }
}
