/*
 * Gives List<Email> its own type name and adds no behaviour.
 */
using System.Collections.Generic;

namespace DrateVio.Virtual.Types
{
    public class EmailList : List<Email>
    {
        public EmailList()
        {

        }
    }
}
