using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Classe que que contém os eventos de alteração das propriedades de um objeto
    /// </summary>
    public abstract class BaseTypes :
        ICloneable,
        INotifyPropertyChanged,
        INotifyPropertyChanging
    {

        public event PropertyChangedEventHandler PropertyChanged;

        public event PropertyChangingEventHandler PropertyChanging;

        [NonSerialized]
        public int Index;

        [NonSerialized]
        public bool UpdatePrimaryKey = false;

        [NonSerialized]
        public bool HasRow = false;

        [NonSerialized]
        public List<string> CampoAlterado = new List<string>();

        public BaseTypes(){}

        public BaseTypes(bool pUpdatePrimaryKey)
        {
            this.UpdatePrimaryKey = pUpdatePrimaryKey;
        }

        /// <summary>
        /// Verifica se o campo
        /// </summary>
        /// <param name="pNomeCampo">Nome do campo que será analisado</param>
        /// <returns>Foi alterado</returns>
        public bool CampoFoiAlterado( string pNomeCampo )
        {
            // Entries are stored lowercased by OnPropertyChanged, and the match here ignores case, so
            // a mixed-case name such as "Nome" matches after it was recorded.
            return CampoAlterado.Where( x => string.Equals( x, pNomeCampo, StringComparison.CurrentCultureIgnoreCase ) ).Any();
        }

        /// <summary>
        /// Retorna outro objeto com os mesmos valores do objeto atual
        /// </summary>
        /// <returns>Clone do over</returns>
        public object Clone()
        {
            return Clone( this );
        }

        /// <summary>
        /// Retorna um clone do objeto
        /// </summary>
        /// <param name="objToClone">Objeto a ser clonado</param>
        /// <returns>Novo objeto criado</returns>
        public static object Clone( object objToClone )
        {
            Type objType = objToClone.GetType();
            //Recupera a instancia do objeto
            object objNovo = Activator.CreateInstance( objType );

            // Lists are checked before dictionaries, so a type implementing both is copied as a
            // list.
            Type[] _Types =
            {
                    objType.GetInterface( "IList", true ),
                    objType.GetInterface( "IDictionary", true )
                };

            // The new collection comes from the parameterless constructor, so any comparer or
            // capacity on the source is not carried over.
            if ( _Types[0] != null )
            {
                IList callOverload = ( IList )objToClone;
                IList listaNova = ( IList )objNovo;
                for ( int i = 0; i < callOverload.Count; i++ )
                {
                    // Nulls, strings and value types are copied directly; other elements are
                    // cloned recursively.
                    listaNova.Add( callOverload[i] == null || callOverload[i] is string || callOverload[i].GetType().IsValueType ? callOverload[i] : Clone( callOverload[i] ) );
                }
			}
			else if ( _Types[1] != null )
			{
				IDictionary callOverload = ( IDictionary )objToClone;
				IDictionary dicNova = ( IDictionary )objNovo;
				foreach ( DictionaryEntry _Key in callOverload )
				{
					dicNova.Add( _Key.Key, Clone( _Key.Value ) );
				}
			}
			else
			{
				// Only public instance properties are copied; private fields with no public
				// property, and public fields such as Index and CampoAlterado, keep the new
				// instance's defaults.
				PropertyInfo[] propriedades = objType.GetProperties( BindingFlags.Instance | BindingFlags.Public );

				foreach ( PropertyInfo _Ref in propriedades )
				{
					if ( !_Ref.CanRead || !_Ref.CanWrite || _Ref.GetIndexParameters().Length > 0 )
						continue;
					object _Valor = _Ref.GetValue( objToClone, null );
					// Value types, strings and Nullable values are assigned directly; any other
					// non-null reference is cloned recursively, so a cycle between objects never
					// terminates.
					if ( _Ref.PropertyType.IsValueType // Verifica se é value type
						|| _Ref.PropertyType.Equals( typeof( string ) )// Verifica se é uma string
						|| _Ref.PropertyType.Name.StartsWith( "Nullable" ) // Verifica se é Nullable
						|| _Valor == null )
					{
						// Only readable, writable, non-indexed properties reach this point.
						_Ref.SetValue( objNovo, _Valor, null );
					}
					else
					{
						// Atribui o objeto coipiado
						_Ref.SetValue( objNovo, Clone( _Valor ), null );
					}
				}
			}

			return objNovo;
        }

        /// <summary>
        /// Compara o objeto com outro
        /// </summary>
        /// <param name="obj">Objeto que será comparado</param>
        /// <returns>Se os mesmos são iguais</returns>
        public override bool Equals( object obj )
        {
            return Equals( this, obj );
        }

        /// <summary>
        /// Compara os objetos enviados
        /// </summary>
        /// <param name="objA">Objeto do tipo origem</param>
        /// <param name="objB">Objeto do tipo destino</param>
        /// <returns>Se os mesmos são iguais</returns>
        public static new bool Equals( object objA, object objB )
        {
            // Two nulls are equal and null against non-null is not; after these checks both are
            // known non-null.
            if ( ( objA == null && objB != null ) || ( objA != null && objB == null ) )
                return false;
            if ( objA == null && objB == null )
                return true;
            // Objects of different runtime types are never equal, even when their properties
            // match.
            if ( objA.GetType() != objB.GetType() )
                return false;
            Type[] _Types =
                {
                    objA.GetType().GetInterface( "IList", true ),
                    objA.GetType().GetInterface( "IDictionary", true )
                };
            if ( _Types[0] != null )
            {
                IList listaA = ( IList )objA;
                IList listaB = ( IList )objB;
                if ( listaA.Count != listaB.Count )
                    return false;
                for ( int i = 0; i < listaA.Count; i++ )
                {
                    // Lists compare by position, so the same elements in another order are
                    // unequal.
                    if ( listaA[i] is string || ( listaA[i] != null && listaA[i].GetType().IsValueType ) ? !object.Equals( listaA[i], listaB[i] ) : !Equals( listaA[i], listaB[i] ) )
                        return false;
                }
            }
            else if ( _Types[1] != null )
            {
                IDictionary dicA = ( IDictionary )objA;
                IDictionary dicB = ( IDictionary )objB;
                if ( dicA.Count != dicB.Count )
                    return false;
                foreach ( DictionaryEntry _Key in dicA )
                {
                    // Keys are looked up in dicB using its own comparer; values are compared
                    // recursively.
                    if ( !dicB.Contains( _Key.Key ) || !Equals( _Key.Value, dicB[_Key.Key] ) )
                        return false;
                }
            }
            else
            {
                PropertyInfo[] propriedades = objA.GetType().GetProperties( BindingFlags.Instance | BindingFlags.Public );
                foreach ( PropertyInfo _Ref in propriedades )
                {
                    object _PropObj1 = _Ref.GetValue( objA, null );
                    object _PropObj2 = _Ref.GetValue( objB, null );

                    // Simple values use object.Equals; references recurse, which loops forever on
                    // cyclic graphs.
                    if ( _Ref.PropertyType.IsValueType // Verifica se é value type
                                    || _Ref.PropertyType.Equals( typeof( string ) ) // Verifica se é uma string
                                    || _Ref.PropertyType.Name.StartsWith( "Nullable" ) ) // Verifica se é Nullable
                    {
                        if ( !object.Equals( _PropObj1, _PropObj2 ) )
                            return false;
                    }
                    else if ( !Equals( _PropObj1, _PropObj2 ) )
                        return false;
                }
            }
            // Equals is overridden without GetHashCode, so two equal objects may hash differently
            // in a hash-based collection.
            return true;
        }

        /// <summary>
        /// Preenche o objeto atual com os dados do objeto passado
        /// </summary>
        /// <param name="objOrigin">Objeto origem</param>
        public void Fill( object objOrigin )
        {
            Fill( objOrigin, this );
        }

        /// <summary>
        /// Preenche o objeto a ser preenchido com os valor do objeto de origem
        /// </summary>
        /// <param name="objOrigin">Objeto de origem</param>
        /// <param name="objToFill">Objeto a ser preenchido</param>
        public static void Fill( object objOrigin, object objToFill )
        {
            // Both objects must be of exactly the same runtime type; a derived type is rejected
            // too.
            if ( objToFill.GetType() != objOrigin.GetType() )
                throw new NotSupportedException( string.Format( "Tipos incompatíveis: {0} x {1}", objOrigin.GetType().FullName, objToFill.GetType().FullName ) );
            // The source is cloned first so objToFill never shares reference-type values with
            // objOrigin.
            object objCopia = Clone( objOrigin );
            foreach ( PropertyInfo _Ref in objToFill.GetType().GetProperties( BindingFlags.Instance | BindingFlags.Public ) )
            {
                // Read-only, write-only and indexed properties are skipped here, as in Clone
                // above.
                if ( _Ref.CanRead && _Ref.CanWrite && _Ref.GetIndexParameters().Length == 0 )
                    _Ref.SetValue( objToFill, _Ref.GetValue( objCopia, null ), null );
            }
        }

        #region Validação de Eventos
        protected void OnPropertyChanged( string name )
        {
            // The name is lowercased before it is stored, and the check ignores case, so each
            // name is stored once.
            if ( !this.CampoFoiAlterado( name ) )
                this.CampoAlterado.Add( name.ToLower() );

            PropertyChangedEventHandler handler = PropertyChanged;
            if ( handler != null )
            {
                handler( this, new PropertyChangedEventArgs( name ) );
            }
        }
        /// <summary>
        /// oldValue and newValue are accepted, but only the name reaches the handlers.
        /// </summary>
        protected void OnPropertyChanging( string name, object oldValue, object newValue )
        {
            PropertyChangingEventHandler handler = PropertyChanging;
            if ( handler != null )
            {
                handler( this, new PropertyChangingEventArgs( name ) );
            }
        }
        #endregion
    }
}
