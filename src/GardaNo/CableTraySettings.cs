/*
 * Keeps six property identifiers as strings, each stored in the TbSettings table under a fixed
 * setting name, and reads and writes them over a shared SQLite connection. The constructor reads
 * each one with LoadKeyparameterFromDB and falls back to a built-in identifier when the read
 * returns an empty string. EditParameters fills a dialog with the current values and, on OK,
 * copies the edited values back. It then writes each value through SaveParameterToDB, which picks
 * INSERT or UPDATE by asking HasKeyparameterInDB. The connection must be usable before
 * construction, because the constructor queries it at once.
 */
using System.Data.SQLite;
using System.Data.Common;
using System;
using System.Windows.Forms;

namespace gardano
{
    internal class CableTraySettings
    {
        SQLiteConnection Connection { get; set; }
        public string CabletrayPropertyIdS { get; set; }
        /// <summary>
        /// Each DBname property is the Name key of one row in TbSettings, paired with the IdS
        /// property of matching prefix.
        /// </summary>
        public string KeyPropertyDBname { get { return "cable_tray_property_guid"; } }

        public string KeyPropertyIdS { get; set; }

        public string CoversPropertyIdS { get; set; }

        public string CoversPropertyDBname { get { return "covers_property_guid"; } }

        public string PartitionsPropertyIdS { get; set; }

        public string PartitionsPropertyDBname { get { return "partitions_property_guid"; } }

        public string SupportsStepPropertyIdS { get; set; }

        public string SupportsStepDBname { get { return "supports_property_guid"; } }

        public string CabletrayDBname { get { return "iscabletray_property_guid"; } }

        public string AssemblyF5DBname { get { return "assemblyF5_property_guid"; } }

        public string AssembliesF5PropertyIdS { get; set; }

        public CableTrays Parent { get; set; }


        /// <summary>
        /// Parent is only used by EditParameters, but the connection is queried right away, six
        /// times in a row.
        /// </summary>
        public CableTraySettings(SQLiteConnection aConnection, CableTrays CTParent) 
        {
            Connection = aConnection;
            Parent = CTParent;
            // An empty result covers a missing row, a failed query and a stored empty value alike,
            // so all three lead to the default below.
            CabletrayPropertyIdS = LoadKeyparameterFromDB(CabletrayDBname);
            if(CabletrayPropertyIdS == "") 
            { 
                CabletrayPropertyIdS = "{54CCAFBF-7523-4FA0-B92E-17E42FE5A5DC}";
            }

            KeyPropertyIdS = LoadKeyparameterFromDB(KeyPropertyDBname);
            if(KeyPropertyIdS == "")
            {
                KeyPropertyIdS = "{48E12F41-46CF-4D3D-B8A2-D7FFF1A4B635}";
            }

            CoversPropertyIdS = LoadKeyparameterFromDB(CoversPropertyDBname);
            if(CoversPropertyIdS == "")
            {
                CoversPropertyIdS = "{AC0D684C-67F9-4FC8-8373-78A9100882B1}";
            }

            PartitionsPropertyIdS = LoadKeyparameterFromDB(PartitionsPropertyDBname);
            if (PartitionsPropertyIdS == "")
            {
                PartitionsPropertyIdS = "{88DEB3C4-0517-4094-B275-DAA3018EAB1E}";
            }

            SupportsStepPropertyIdS = LoadKeyparameterFromDB(SupportsStepDBname);
            if (SupportsStepPropertyIdS == "")
            {
                SupportsStepPropertyIdS = "{142EE6BD-0DB6-4593-A21A-D7C36412C572}";
            }


            AssembliesF5PropertyIdS = LoadKeyparameterFromDB(AssemblyF5DBname);
            if (AssembliesF5PropertyIdS == "")
            {
                AssembliesF5PropertyIdS = "{e145705c-ebc7-45ae-9416-8b8e6c9d6c86}";
            }




        }

        /// <summary>
        /// The Value of the last row read wins when several rows share the name. Any exception,
        /// including a Value that is not a string such as NULL, is swallowed and gives "".
        /// </summary>
        public string LoadKeyparameterFromDB(string paramName)
        {
            string RV = "";
            
            try
            {
                string query = "Select [Value] from TbSettings where Name = @name";
                using var cmd = new SQLiteCommand(query, Connection);
                // A null name is bound as "", so it just matches no row instead of failing to
                // bind.
                cmd.Parameters.AddWithValue("@name", paramName ?? "");
                using var reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        RV = (string)reader["Value"]; 
                        
                    }
                }
            }
            catch
            {
                RV = "";

            }
            return RV;
        }

        /// <summary>
        /// Counts rows with the given name. Any error counts as zero, so the method then reports
        /// the key as absent.
        /// </summary>
        public bool HasKeyparameterInDB(string paramName)
        {
            int RV = 0;
            try
            {
                string query = "Select Count(Name) from TbSettings where Name = @name";
                using var cmd = new SQLiteCommand(query, Connection);
                cmd.Parameters.AddWithValue("@name", paramName ?? "");
                using var reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        RV = reader.GetInt32(0);

                    }
                }
            }
            catch
            {
                RV = 0;

            }
            return RV > 0;
        }

        /// <summary>
        /// A row that exists gets an UPDATE, and a missing row gets an INSERT. When
        /// HasKeyparameterInDB fails and returns false, this still takes the INSERT path.
        /// Exceptions from ExecuteNonQuery are not caught here and reach the caller.
        /// </summary>
        public void SaveParameterToDB(string parname, string parvalue)
        {

            if (!HasKeyparameterInDB(parname))
            {
                using var cmd = new SQLiteCommand("INSERT INTO TbSettings(Name,Value) VALUES(@name,@value)", Connection);
                cmd.Parameters.AddWithValue("@name", parname ?? "");
                cmd.Parameters.AddWithValue("@value", parvalue ?? "");
                cmd.ExecuteNonQuery();
            }
            else
            {
                using var cmd = new SQLiteCommand("UPDATE TbSettings SET Value = @value WHERE Name = @name", Connection);
                cmd.Parameters.AddWithValue("@value", parvalue ?? "");
                cmd.Parameters.AddWithValue("@name", parname ?? "");
                cmd.ExecuteNonQuery();
            }
                
        }

        /// <summary>
        /// Parent must be set, since the dialog's choices come from its two loaders.
        /// </summary>
        public void EditParameters()
        {

            using FormCTPSettings frm = new FormCTPSettings();
            frm.FillComboboxes(Parent.LoadEquipmentStyleProperties(), Parent.LoadObjectPropertiesS("{5D2F3734-5A49-4504-90B1-0676F0F25DA7}"));
            frm.KeyPropertyIdS = KeyPropertyIdS;
            frm.CoversPropertyIdS = CoversPropertyIdS;
            frm.PartitionsPropertyIdS = PartitionsPropertyIdS;
            frm.SupportsStepPropertyIdS = SupportsStepPropertyIdS;
            frm.CabletrayPropertyIdS = CabletrayPropertyIdS;
            frm.AssemblingPropertyIdS = AssembliesF5PropertyIdS;
            // On any result other than OK, neither the properties nor the table change.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                KeyPropertyIdS = frm.KeyPropertyIdS;
                CoversPropertyIdS = frm.CoversPropertyIdS;
                PartitionsPropertyIdS = frm.PartitionsPropertyIdS;
                SupportsStepPropertyIdS = frm.SupportsStepPropertyIdS;
                CabletrayPropertyIdS = frm.CabletrayPropertyIdS;
                AssembliesF5PropertyIdS = frm.AssemblingPropertyIdS;
                // The six saves run one after another with no transaction. If one fails, the
                // earlier ones stay written while all six properties already hold the new values.
                // The error is shown in a message box and then rethrown.
                try
                {
                    SaveParameterToDB(KeyPropertyDBname, KeyPropertyIdS);
                    SaveParameterToDB(CoversPropertyDBname, CoversPropertyIdS);
                    SaveParameterToDB(PartitionsPropertyDBname, PartitionsPropertyIdS);
                    SaveParameterToDB(SupportsStepDBname, SupportsStepPropertyIdS);
                    SaveParameterToDB(CabletrayDBname, CabletrayPropertyIdS); 
                    SaveParameterToDB(AssemblyF5DBname, AssembliesF5PropertyIdS);

                }
                catch (Exception ex)
                {
                    MessageBox.Show("Ошибка записи параметров:" + ex.Message);
                    throw;
                }
            }


        }


    }
}
