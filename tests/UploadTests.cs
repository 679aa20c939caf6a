/*
 * Checks the action that uploads tray data to TbCableTrays and TbCableTrayCovers. Running it twice
 * must still give one row per tray code. The number of covers per tray depends on the tray's
 * length.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace gardano
{
    public class UploadTests
    {
        private static void Upload()
        {
            // The confirmation dialog is answered OK before the blocking Run.
            Harness.Answer(form => form.DialogResult = DialogResult.OK);
            Harness.Run("Выгрузить данные в базу");
        }

        [Fact]
        public void UploadWritesEachTrayCodeAndItsCoverOnce()
        {
            Harness.CreateDatabase();
            Harness.Start();
            Upload();
            Upload();

            // Two uploads still give one row per code, so repeating the upload doesn't duplicate
            // rows.
            Assert.Equal(new[]
            {
                "ЛП-100х50|ЛП-100х50|Лоток перфорированный 100х50|КС-1|Бригада 1|ЛП-100.50|2.1|АО \"\"Пример\"\"|3",
                "ЛП-200х50_F5|ЛП-200х50|Лоток перфорированный 200х50||||3.4|АО \"\"Пример\"\"|2",
            }, Harness.Query("SELECT * FROM TbCableTrays ORDER BY CODE"));
            Assert.Equal(new[] { "ЛП-100х50|КЛ-100|КС-1|2", "ЛП-200х50_F5|КЛ-200_F5||1" },
                Harness.Query("SELECT * FROM TbCableTrayCovers ORDER BY TRAYCODE"));
        }

        [Theory]
        [InlineData(2500, 1)]
        [InlineData(2501, 2)]
        public void TrayOver2500MillimetresGetsTwoCovers(int length, int covers)
        {
            Harness.CreateDatabase();
            Harness.Start();
            // The length is set on object 10 itself, not on its style.
            Harness.Object(10).Values[new Guid("{8995ac9a-1ec1-4436-86f2-ec3019df75fb}")] = length;
            Upload();

            Assert.Contains("ЛП-100х50|КЛ-100|КС-1|" + covers, Harness.Query("SELECT * FROM TbCableTrayCovers"));
        }
    }
}
