// Stand-in for Devart.Common.DbConnectionStringBuilder from Devart dotConnect (commercial, not
// served). The code only adds key/value pairs and calls ToString, which the framework's builder
// already does.
namespace Devart.Common
{
    public class DbConnectionStringBuilder : System.Data.Common.DbConnectionStringBuilder
    {
    }
}
