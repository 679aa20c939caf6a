/*
 * Checks extension startup and shutdown. Initialize must register four main-panel actions and two
 * 3D-view cover actions, which stay disabled while nothing is selected. After Stop, the main
 * action must have no effect. A database path that can't be opened must make Initialize return
 * false with a warning.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace gardano
{
    public class StartTests
    {
        [Fact]
        public void InitializeAddsActionsAndStopDisposesThem()
        {
            Harness.CreateDatabase();
            var plugin = Harness.Start();

            // Each action is rendered as panel, name and enabled flag, so order and state are
            // compared in one assertion.
            var actions = Harness.Actions().Select(a => a.Key + ": " + a.Value.DisplayName + " " + a.Value.Enabled).ToArray();
            Assert.Equal(new[]
            {
                "Основная панель: Кабельные лотки и крепления True",
                "Основная панель: Настройки расширения True",
                "Основная панель: Добавить (обновить) свойства True",
                "Основная панель: Выгрузить данные в базу True",
                "Панель действий ViewType_View3D: Открыть крышки лотков False",
                "Панель действий ViewType_View3D: Закрыть крышки лотков False",
            }, actions);

            plugin.Stop();
            // After Stop the report action can still be triggered, but it writes no rows.
            Harness.Run("Кабельные лотки и крепления");
            Assert.Empty(Harness.Query("SELECT * FROM TbTraysInProject"));
        }

        [Fact]
        public void DatabaseThatCannotBeOpenedIsReported()
        {
            File.Delete(Harness.DbPath);
            // A directory at the database path makes the SQLite open fail.
            Directory.CreateDirectory(Harness.DbPath);
            try
            {
                // Armed in case a modal dialog appears during opening or initialization, so the
                // test doesn't block.
                Harness.Answer(form => form.DialogResult = DialogResult.OK);
                Renga.Application.Open(Path.Combine(Harness.Folder, "model.txt"));
                var output = Harness.Console(() => Assert.False(new CableTraysPlugin().Initialize(Harness.Folder)));
                Assert.Contains("[MessageIcon_Warning] Ошибка: Не удалось подключиться к базе даных!", output);
            }
            finally
            {
                // Removing the directory lets later tests create the database file again.
                Directory.Delete(Harness.DbPath);
            }
        }
    }
}
