/*
 * Checks the settings dialog that chooses which style property supplies the tray code. The dialog
 * is answered through its combo box. An OK choice is stored in TbSettings and used by the next
 * report. Cancel keeps the stored choice, which is read at start.
 */
using System.Windows.Forms;
using Xunit;

namespace gardano
{
    public class SettingsTests
    {
        private const string Name = "{7A1E0C55-2B3D-4C6E-8F90-1A2B3C4D5E6F}";
        private const string Designation = "{03107734-A4A2-4C00-9FD6-7C93149DE315}";
        private const string StoredKey = "SELECT Value FROM TbSettings WHERE Name = 'cable_tray_property_guid'";

        // Открывает настройки, выбирает код объекта и отвечает; возвращает выбор, показанный при открытии
        private static object EditKey(string choice, DialogResult answer)
        {
            object shown = null;
            Harness.Answer(form =>
            {
                var key = (ComboBox)form.Controls["cmbPropertyKey"];
                shown = key.SelectedValue;
                key.SelectedValue = choice;
                form.DialogResult = answer;
            });
            Harness.Run("Настройки расширения");
            return shown;
        }

        private static string FirstTrayCode()
        {
            Harness.Run("Кабельные лотки и крепления");
            // The row with mounting pitch 1.2 is the 200x50 tray, whose code carries the _F5
            // suffix.
            return Harness.Query("SELECT CODE FROM TbTraysInProject WHERE MOUNTINGPITCH = 1.2")[0];
        }

        [Fact]
        public void SavedChoiceIsStoredAndDrivesTheReport()
        {
            Harness.CreateDatabase();
            Harness.Start();

            // With nothing stored, the dialog preselects a default key; choosing Name and pressing
            // OK stores it.
            Assert.Equal("{48E12F41-46CF-4D3D-B8A2-D7FFF1A4B635}", EditKey(Name, DialogResult.OK));
            Assert.Equal(new[] { Name }, Harness.Query(StoredKey));
            Assert.Equal("Лоток перфорированный 200х50 L=2000_F5", FirstTrayCode());
            // Reopening shows the stored choice, and Cancel leaves it as is.
            Assert.Equal(Name, EditKey(Name, DialogResult.Cancel));
        }

        [Fact]
        public void StoredChoiceIsReadAtStartAndCancelKeepsIt()
        {
            // Seeding TbSettings before Start checks that the stored key is read during
            // initialization.
            Harness.CreateDatabase("INSERT INTO TbSettings VALUES('cable_tray_property_guid', '" + Designation + "')");
            Harness.Start();

            Assert.Equal(Designation, EditKey(Name, DialogResult.Cancel));
            Assert.Equal(new[] { Designation }, Harness.Query(StoredKey));
            // у стиля лотка 200х50 нет обозначения: код — только метка F5
            Assert.Equal("_F5", FirstTrayCode());
        }
    }
}
