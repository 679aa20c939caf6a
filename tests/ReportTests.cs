/*
 * Checks the main report action, which fills TbTraysInProject from the sample model. Each test
 * seeds optional cover and partition rows, starts the extension and changes style or object
 * values. It then runs the action and reads the table grouped by code, with summed quantity and
 * current quantity. The expected rows follow from those changes.
 */
using System.Collections.Generic;
using Xunit;

namespace gardano
{
    public class ReportTests
    {
        /// <summary>
        /// Cover row: tray code, cover code, an empty field and a count of 2; the partition row
        /// gives the 200x50 tray a count of 3.
        /// </summary>
        private const string Covers = "INSERT INTO TbCableTrayCovers VALUES('ЛП-100х50', 'КЛ-100', '', 2)";
        private const string Partitions = "INSERT INTO TbCableTrayPartitions VALUES('ЛП-200х50', 'П-200', 3)";
        private const string Name = "{7A1E0C55-2B3D-4C6E-8F90-1A2B3C4D5E6F}";
        private const string Tray = "{54CCAFBF-7523-4FA0-B92E-17E42FE5A5DC}";

        // Отчёт по примеру модели: код, шаг крепления, количество, текущее количество
        private static List<string> Report()
        {
            Harness.Run("Кабельные лотки и крепления");
            // Grouped by code so objects sharing a code add up, and ordered by code for a stable
            // comparison.
            return Harness.Query("SELECT CODE, MOUNTINGPITCH, SUM(QUANTITY), SUM(CURRENTQUANTITY) FROM TbTraysInProject GROUP BY CODE ORDER BY CODE");
        }

        private static void SetParameter(int objectId, string text, object value)
        {
            var parameter = Harness.Style(objectId).Parameters.Find(p => p.Definition.Text == text);
            // Boolean values go through SetBoolValue and anything else is cast to string, so other
            // value types throw InvalidCastException.
            if (value is bool)
                parameter.SetBoolValue((bool)value);
            else
                parameter.SetStringValue((string)value);
        }

        [Fact]
        public void MainActionFillsTheReportOnceForEachRun()
        {
            Harness.CreateDatabase(Covers, Partitions);
            Harness.Start();
            var expected = new[] { "К-100|0|1|1", "КЛ-100|0|6|5", "ЛП-100х50|1.5|3|2.5", "ЛП-200х50_F5|1.2|1|1", "П-200|0|6|6" };

            Assert.Equal(expected, Report());
            // A second run gives the same sums, so each run replaces the earlier rows instead of
            // adding to them, and all rows carry one project id.
            Assert.Equal(expected, Report());
            Assert.Equal(new[] { "{3F6B2C1E-8D4A-4E7B-9C2F-1A5D6E7F8091}" }, Harness.Query("SELECT DISTINCT PROJECTGUID FROM TbTraysInProject"));
        }

        [Fact]
        public void CoverWithoutRowCountsOneAndTakesTheF5Mark()
        {
            Harness.CreateDatabase(Covers, Partitions);
            Harness.Start();
            SetParameter(12, "С крышкой", true);
            SetParameter(10, "С крышкой", false);

            // With 12 covered and 10 uncovered, КЛ-100 drops from 6 to 2, and a КЛ-200_F5 row
            // appears with 1 even though TbCableTrayCovers has no row for its tray.
            Assert.Equal(new[] { "К-100|0|1|1", "КЛ-100|0|2|1", "КЛ-200_F5|0|1|1", "ЛП-100х50|1.5|3|2.5", "ЛП-200х50_F5|1.2|1|1", "П-200|0|6|6" }, Report());

            // строка крышек записана по коду лотка с маркой F5, как при выгрузке
            Harness.Query("INSERT INTO TbCableTrayCovers VALUES('ЛП-200х50_F5', 'КЛ-200_F5', '', 2)");
            // Once the row exists, its count of 2 is used for both sums.
            Assert.Contains("КЛ-200_F5|0|2|2", Report());
        }

        [Fact]
        public void UserSizedTrayCountsItsLengthOverTheStandardOne()
        {
            Harness.CreateDatabase();
            Harness.Start();
            SetParameter(10, "Тип лотка", "Пользовательские размеры");
            Harness.Style(10).Values[new System.Guid(Name)] = "Лоток перфорированный 100х50 L=6000";
            // Named with L=6000, object 10's share becomes its length over 6000, and the code's
            // current sum goes from 2.5 to 1.5.
            Assert.Contains("ЛП-100х50|1.5|3|1.5", Report());

            // в наименовании нет слова «лоток»: стандартная длина не известна, считается сама длина
            Harness.Style(10).Values[new System.Guid(Name)] = "Секция 100х50";
            // From 1.5 to 6000.5 is a rise of 5999, and a share x/6000 turning into x rises by
            // 5999 only when x is 6000, so object 10 counted 1 before.
            Assert.Contains("ЛП-100х50|1.5|3|6000.5", Report());
        }

        [Fact]
        public void SupportIsCountedOnlyWhenItsStyleIsFlagged()
        {
            Harness.CreateDatabase();
            Harness.Start();
            Assert.Contains("К-100|0|1|1", Report());

            // Clearing the flag on object 20's style removes its support row from the report.
            Harness.Style(20).Values[new System.Guid(Tray)] = false;
            Assert.DoesNotContain("К-100|0|1|1", Report());
        }
    }
}
