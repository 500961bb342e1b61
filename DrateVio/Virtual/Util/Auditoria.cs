/*
 * Declares a class that only inherits BLL.Util and adds an empty public constructor.
 */
using DrateVio.Virtual.BLL;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual;
using DrateVio.Virtual.Types;
using System.Net.Mail;
using Types = DrateVio.Virtual.Types;

namespace DrateVio.Virtual.Util
{
    public class Auditoria : BLL.Util
    {
        public Auditoria() { }
    }
}
