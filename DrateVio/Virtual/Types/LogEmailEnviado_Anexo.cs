/*
 * Declares an empty internal class with no fields, properties or methods.
 */
using System.Data.SqlClient;
using System.Linq.Expressions;

namespace DrateVio.Virtual.Types
{
	internal class LogEmailEnviado_Anexo
	{
	}
}
