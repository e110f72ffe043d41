/*
 * Opens and returns a MySQL connection built from the POSMySQL connection string in the
 * application configuration.
 */
using System.Configuration;
using MySql.Data.MySqlClient;

namespace POSMySQL.POSControl
{
    public class CDBUtil
    {
        public MySqlConnection EstablishConnection()
        {
            MySqlConnection con = new MySqlConnection(ConfigurationManager.ConnectionStrings["POSMySQL"].ConnectionString);
            con.Open();
            // The connection is returned already open, so the caller owns it and must close or
            // dispose it.
            return con;
        }
    }
}
