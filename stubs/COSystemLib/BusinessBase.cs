// Stand-in for COSystemLib.BusinessBase of the office system's common library: a business class bound to one table.
using System;

namespace COSystemLib
{
    public class BusinessBase
    {
        public BusinessBase(String tableName)
        {
            TableName = tableName;
        }

        public String TableName { get; private set; }
    }
}
