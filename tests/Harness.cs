/*
 * Sets up the shared test host. It recreates the extension's SQLite database from the schema
 * script plus extra statements, opens the sample model and initializes the extension. It lets
 * tests trigger actions by display name, read tables back as pipe-joined text, answer modal
 * dialogs and capture console output. CreateDatabase must come before Start, because
 * initialization opens the database at DbPath. Answer must come before the Run that shows the
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Тесты делят одну базу и один хост: по очереди
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace gardano
{
    // Хост для тестов: база по схеме расширения, пример модели, действия и ответы на окна
    internal static class Harness
    {
        /// <summary>
        /// Folder of the test assembly; the schema script and the sample model are read from here.
        /// </summary>
        public static readonly string Folder = Path.GetDirectoryName(typeof(Harness).Assembly.Location);

        // Путь, который открывает CableTraysPlugin.Initialize
        public static readonly string DbPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
            "\\VALVANIA\\CableTrays\\cabletrays.db";

        public static void CreateDatabase(params string[] statements)
        {
            // A test can leave a directory at DbPath to make the database unopenable, so it is
            // removed first and File.Delete and the new connection then work; File.Delete does
            // nothing when the file is absent.
            if (Directory.Exists(DbPath))
                Directory.Delete(DbPath);
            File.Delete(DbPath);
            // Opening a connection to a missing file creates it, so the schema always lands in a
            // fresh, empty database.
            using (var connection = new SQLiteConnection("Data Source=" + DbPath))
            {
                connection.Open();
                // The schema script runs first and then each extra statement in the given order,
                // so inserts can rely on the tables it creates.
                foreach (var sql in new[] { File.ReadAllText(Path.Combine(Folder, "cabletrays.sql")) }.Concat(statements))
                    new SQLiteCommand(sql, connection).ExecuteNonQuery();
            }
        }

        // Строки запроса как текст, поля через «|»
        public static List<string> Query(string sql)
        {
            var rows = new List<string>();
            using (var connection = new SQLiteConnection("Data Source=" + DbPath))
            {
                connection.Open();
                var reader = new SQLiteCommand(sql, connection).ExecuteReader();
                while (reader.Read())
                    rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader[i], System.Globalization.CultureInfo.InvariantCulture))));
            }
            return rows;
        }

        // Хост открывает пример модели и запускает расширение
        public static CableTraysPlugin Start()
        {
            Renga.Application.Open(Path.Combine(Folder, "model.txt"));
            var plugin = new CableTraysPlugin();
            // Start fails the test at once if Initialize reports false.
            Assert.True(plugin.Initialize(Folder));
            return plugin;
        }

        public static Renga.Project Project
        {
            // Read through a fresh Application object on every access rather than cached.
            get { return (Renga.Project)new Renga.Application().Project; }
        }

        public static Renga.ModelObject Object(int id)
        {
            return (Renga.ModelObject)Project.Model.GetObjects().GetById(id);
        }

        // Стиль объекта, как его находит расширение
        public static Renga.Entity Style(int objectId)
        {
            return (Renga.Entity)new CableTrayObject(Object(objectId)).GetObjectStyle(Project);
        }

        public static List<KeyValuePair<string, Renga.Action>> Actions()
        {
            return ((Renga.UI)new Renga.Application().UI).Actions();
        }

        public static void Run(string actionName)
        {
            // Single throws unless exactly one action carries this display name.
            Actions().Single(a => a.Value.DisplayName == actionName).Value.Trigger();
        }

        // Отвечает на следующее модальное окно, как только оно откроется
        public static void Answer(Action<Form> answer)
        {
            // A Windows Forms timer ticks on the UI thread, and a modal dialog's own message loop
            // keeps it ticking while the blocking Run call waits, so the timer has to be armed
            // before the action that opens the dialog.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Only a modal form counts, and the timer stops on the first one found, so each
                // call answers a single dialog.
                var form = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => f.Modal);
                if (form != null)
                {
                    timer.Stop();
                    // Setting DialogResult inside the answer closes the modal dialog and returns
                    // control to the code that showed it.
                    answer(form);
                }
            };
            timer.Start();
        }

        // Вывод на консоль (сообщения хоста) во время действия
        public static string Console(System.Action action)
        {
            var output = new StringWriter();
            var saved = System.Console.Out;
            // Host messages are printed to the console, so redirecting Console.Out collects them
            // as text.
            System.Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                // Restored in finally so a failing action doesn't leave later tests writing into
                // this buffer.
                System.Console.SetOut(saved);
            }
            return output.ToString();
        }
    }
}
