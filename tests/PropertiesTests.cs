/*
 * Checks the action that adds or updates project properties from TbPropertyFormula rows. Each test
 * seeds five rows, starts the extension, pre-answers the confirmation dialog and runs the action
 * while capturing console output. Yes must create and assign the properties with their value
 * types, enumeration items and expressions. No must leave the project's properties as they were.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace gardano
{
    public class PropertiesTests
    {
        private const string EquipmentStyles = "{0B1C2D3E-4F50-4617-8293-A4B5C6D7E8F9}";
        private const string Equipment = "{5D2F3734-5A49-4504-90B1-0676F0F25DA7}";
        private const string Note = "{ff2e904e-04e4-4f6e-b5d4-a6fa7a7d2cda}";
        private static readonly Guid Mark = new Guid("{11111111-2222-4333-8444-555555555501}");
        private static readonly Guid Version = new Guid("{11111111-2222-4333-8444-555555555502}");
        private static readonly Guid Mass = new Guid("{11111111-2222-4333-8444-555555555503}");
        private static readonly Guid Colour = new Guid("{11111111-2222-4333-8444-555555555504}");

        /// <summary>
        /// Columns in order: property id, name, value type, the type the property is assigned to,
        /// expression, enumeration items separated by a newline, and a final 0; the Colour row uses
        /// a value type the extension doesn't map, so that row must be skipped.
        /// </summary>
        private static readonly string[] Rows =
        {
            "INSERT INTO TbPropertyFormula VALUES('" + Mark.ToString("B") + "', 'Марка', 'Строка', '" + EquipmentStyles + "', '', '', 0)",
            "INSERT INTO TbPropertyFormula VALUES('" + Version.ToString("B") + "', 'Исполнение', 'Перечисление', '" + Equipment + "', '', 'Обычное\nУсиленное', 0)",
            "INSERT INTO TbPropertyFormula VALUES('" + Note + "', 'Примечание', 'Строка', '" + EquipmentStyles + "', '', '', 0)",
            "INSERT INTO TbPropertyFormula VALUES('" + Mass.ToString("B") + "', 'Масса лотка', 'Действительное число', '" + Equipment + "', 'Длина лотка * 2.1', '', 0)",
            "INSERT INTO TbPropertyFormula VALUES('" + Colour.ToString("B") + "', 'Цвет', 'Текст', '" + Equipment + "', '', '', 0)",
        };

        /// <summary>
        /// Read anew on every access so it reflects the project after the action ran.
        /// </summary>
        private static Renga.PropertyManager Manager
        {
            get { return (Renga.PropertyManager)Harness.Project.PropertyManager; }
        }

        private static string AddProperties(DialogResult answer)
        {
            Harness.CreateDatabase(Rows);
            Harness.Start();
            // The answer is armed before Run, because Run blocks until the dialog closes.
            Harness.Answer(form => form.DialogResult = answer);
            // The captured console text carries the host's messages, so the caller can check for
            // the success message.
            return Harness.Console(() => Harness.Run("Добавить (обновить) свойства"));
        }

        [Fact]
        public void YesAddsTheRowsOfTbPropertyFormula()
        {
            var output = AddProperties(DialogResult.Yes);

            Assert.Contains("Необходимые свойства добавлены в проект", output);
            var manager = Manager;
            // Assignment is looked up by the brace form of the id, the same text the row stores.
            Assert.True(manager.IsPropertyAssignedToTypeS(Mark.ToString("B"), EquipmentStyles));
            Assert.Equal(Renga.PropertyType.PropertyType_String, manager.Properties.Find(p => p.Id == Mark).Type);
            // The row's newline-separated item text becomes one enumeration item per line.
            Assert.Equal(new[] { "Обычное", "Усиленное" }, manager.Properties.Find(p => p.Id == Version).Items);
            Assert.True(manager.IsPropertyAssignedToTypeS(Version.ToString("B"), Equipment));
            Assert.True(manager.IsPropertyAssignedToTypeS(Note, EquipmentStyles));
            Assert.True(manager.IsPropertyAssignedToTypeS(Note, Equipment));
            // The expression is stored per pair of property id and assigned type, with the type
            // string parsed into a Guid for the key.
            Assert.Equal("Длина лотка * 2.1", manager.Expressions[new System.Collections.Generic.KeyValuePair<Guid, Guid>(Mass, new Guid(Equipment))]);
            // тип «Текст» TypeByName не знает: свойство не создаётся
            Assert.False(manager.IsPropertyRegistered(Colour));
        }

        [Fact]
        public void NoChangesNothing()
        {
            AddProperties(DialogResult.No);

            // After No the count must stay at 13 and Note must not be assigned to the
            // equipment-styles type, so declining adds and assigns nothing.
            Assert.Equal(13, Manager.PropertyCount);
            Assert.False(Manager.IsPropertyAssignedToTypeS(Note, EquipmentStyles));
        }
    }
}
