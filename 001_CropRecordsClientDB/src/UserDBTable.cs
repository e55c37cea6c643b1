/*
 * Holds one table's name and whether it counts as general information; the flag is false unless
 * the constructor is given true.
 */
using CropRecordsClientDB.Models;

namespace CropRecordsClientDB
{
    public class UserDBTable
    {
        public bool GeneralInformation=false;
        public string TableName = "";

        public UserDBTable(string TableName,bool GeneralInformation = false)
        {
            this.TableName = TableName;
            this.GeneralInformation = GeneralInformation;
        }
    }
}
