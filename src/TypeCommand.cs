/*
 * Chooses how the execute helpers run a command and what they return.
 */
namespace GARRAVEX.DataHelper
{
    public enum TypeCommand
    {
        ExecuteNonQuery, //Insert,delete,update

        ExecuteReader,

        ExecuteScalar,

        ExecuteDataTable
    }

}
