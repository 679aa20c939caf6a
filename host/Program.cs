// Пример хоста вместо Renga: открывает файл модели, запускает расширение, даёт выделять объекты и запускать действия, останавливает расширение.
using System;
using System.IO;
using System.Linq;

namespace gardano
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            // Exactly one argument, the model file path, is accepted; any other count prints the
            // usage line and exits with code 1 before anything is loaded.
            if (args.Length != 1)
            {
                Console.WriteLine("Запуск: ExampleHost.exe <файл модели>");
                return 1;
            }
            // Open has to come before the Application is created. Application keeps its UI,
            // project and selection in static fields, and Open replaces them, so the instance made
            // next sees the loaded model. A malformed model file throws here, outside the try
            // below, and ends the program.
            Renga.Application.Open(args[0]);
            var app = new Renga.Application();
            var project = (Renga.Project)app.Project;
            var plugin = new CableTraysPlugin();
            // Как Renga: расширение, которое не запустилось, не загружается
            if (!plugin.Initialize(Path.GetDirectoryName(typeof(CableTraysPlugin).Assembly.Location)))
                return 1;
            Console.WriteLine("Команды: list, run <номер>, select [id ...], show <id>, props, quit");

            string line;
            // ReadLine gives null at end of input. The loop then ends and the plugin is stopped
            // below, the same as with quit.
            while ((line = Console.ReadLine()) != null)
            {
                // RemoveEmptyEntries keeps repeated spaces from producing empty words, so a line
                // of only spaces has zero words and is skipped.
                var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                // The action list is rebuilt for every command from the panels as they are now.
                // The numbers printed by list are therefore the ones run expects.
                var actions = ((Renga.UI)app.UI).Actions();
                // Any failure in a command is printed and the loop goes on. This covers a missing
                // argument, a non-numeric id, a number outside the list, and an exception thrown
                // from an action's handlers.
                try
                {
                    switch (words[0])
                    {
                        case "list":
                            // Actions are numbered from 1, and run subtracts 1. For example, "run
                            // 1" takes actions[0], and "run 0" throws an out-of-range exception
                            // that is reported as an error.
                            for (int i = 0; i < actions.Count; i++)
                                Console.WriteLine("{0}. [{1}] {2} — {3}", i + 1, actions[i].Key, actions[i].Value.DisplayName,
                                    actions[i].Value.Enabled ? "доступно" : "недоступно");
                            break;
                        case "run":
                            var action = actions[int.Parse(words[1]) - 1].Value;
                            if (action.Enabled)
                                action.Trigger();
                            else
                                Console.WriteLine("Действие недоступно");
                            break;
                        case "select":
                            ((Renga.Selection)app.Selection).Select(words.Skip(1).Select(int.Parse).ToArray());
                            break;
                        case "show":
                            // GetById gives null for an id that is not in the model, which the
                            // next check reports.
                            var obj = (Renga.ModelObject)project.Model.GetObjects().GetById(int.Parse(words[1]));
                            if (obj == null)
                            {
                                Console.WriteLine("Нет такого объекта");
                                break;
                            }
                            Show("Объект", obj, project);
                            // The "as" cast turns a style that is missing, or that is not an
                            // Entity, into null, and Show then prints nothing for it.
                            Show("Стиль", new CableTrayObject(obj).GetObjectStyle(project) as Renga.Entity, project);
                            break;
                        case "props":
                            var manager = (Renga.PropertyManager)project.PropertyManager;
                            // Each registered property is followed by every type it is assigned
                            // to. A type's formula is shown only where SetExpression stored one.
                            foreach (var property in manager.Properties)
                            {
                                Console.WriteLine("{0} «{1}» {2} {3}", property.IdS, property.Name, property.Type, string.Join("; ", property.Items));
                                foreach (var assignment in manager.Assignments.Where(a => a.Key == property.Id))
                                {
                                    string expression;
                                    manager.Expressions.TryGetValue(assignment, out expression);
                                    Console.WriteLine("    назначено: {0}{1}", project.TypeName(assignment.Value), expression == null ? "" : ", формула: " + expression);
                                }
                            }
                            break;
                        case "quit":
                            // The plugin is stopped before returning, so quit and end of input
                            // shut it down the same way.
                            plugin.Stop();
                            return 0;
                        default:
                            Console.WriteLine("Неизвестная команда");
                            break;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Ошибка: " + e.Message);
                }
            }
            plugin.Stop();
            return 0;
        }

        // Параметры и свойства объекта или стиля
        private static void Show(string kind, Renga.Entity entity, Renga.Project project)
        {
            // A null entity, such as an object whose style was not found, prints nothing.
            if (entity == null)
                return;
            Console.WriteLine("{0} {1} «{2}» ({3})", kind, entity.Id, entity.Name, project.TypeName(entity.TypeId));
            foreach (var parameter in entity.Parameters)
                Console.WriteLine("    параметр «{0}» = {1}", parameter.Definition.Text, parameter.Value);
            // Only properties assigned to the entity's type are listed. Ones without a stored
            // value print their default: 0, false or an empty string.
            var ids = ((Renga.IPropertyContainer)entity).GetIds();
            for (int i = 0; i < ids.Count; i++)
            {
                var property = (Renga.Property)entity.Get(ids.Get(i));
                Console.WriteLine("    свойство «{0}» = {1}", property.Name, property.Value);
            }
        }
    }
}
