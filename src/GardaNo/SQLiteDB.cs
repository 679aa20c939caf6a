/*
 * Wraps one SQLite connection. Connect builds a version 3 connection string from a file path,
 * opens the connection and reports success as a bool, showing the error text in a message box
 * instead of throwing. Disconnect closes that same connection.
 */
using System;
using System.Data.SQLite;

namespace gardano
{
    public class SQLiteDB
    {
        private string FDBName;
        private SQLiteConnection Fconnection;

         
        public string DBName
        {
            get
            {
                return FDBName;
            }            
            set
            {
                FDBName = value;
            }
        }
        public SQLiteConnection Connection
        {
            get
            {
                return Fconnection;
            }
            set
            {
                Fconnection = value;
            }
        }

        /// <summary>
        /// DBName keeps the given path even when opening fails.
        /// </summary>
        public bool Connect(string dbpath)
        {
           
            FDBName = dbpath;
            string strConn = string.Format("Data Source={0}; Version = 3;", dbpath);
            Fconnection = new SQLiteConnection(strConn);
            try
            {
                Connection.Open();
                return true;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(string.Format("Ошибка подключения к базе: {0}", e.Message));
                return false;

            }
        }
        /// <summary>
        /// Requires a prior Connect, since Connection is null before that.
        /// </summary>
        public void Disconnect()
        {
            Connection.Close();

        }
    }
}
