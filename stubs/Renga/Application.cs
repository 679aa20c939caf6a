// Заменитель приложения Renga: один запущенный хост (интерфейс, проект, выделение) на все экземпляры Application.
using System;
using System.Collections.Generic;

namespace Renga
{
    public class Application : IApplication
    {
        private static bool enabled = true;
        private static UI ui = new UI();
        private static Project project;
        private static Selection selection = new Selection();

        // Хост открывает файл модели: новый проект, пустой интерфейс и выделение
        public static void Open(string modelPath)
        {
            project = Renga.Project.Load(modelPath);
            ui = new UI();
            selection = new Selection();
            enabled = true;
        }

        public bool Enabled { get { return enabled; } set { enabled = value; } }
        public IUI UI { get { return ui; } }
        public IProject Project { get { return project; } }
        public ISelection Selection { get { return selection; } }
    }

    public class UI : IUI
    {
        // Панели, добавленные расширением: имя панели и её кнопки
        private readonly List<KeyValuePair<string, UIPanelExtension>> Panels = new List<KeyValuePair<string, UIPanelExtension>>();

        // Все действия на панелях по порядку: панель и действие
        public List<KeyValuePair<string, Action>> Actions()
        {
            var result = new List<KeyValuePair<string, Action>>();
            foreach (var panel in Panels)
            {
                foreach (var action in panel.Value.Actions)
                {
                    result.Add(new KeyValuePair<string, Action>(panel.Key, action));
                }
            }
            return result;
        }

        public IUIPanelExtension CreateUIPanelExtension() { return new UIPanelExtension(); }
        public ISplitButton CreateSplitButton(IAction action) { return new SplitButton((Action)action); }
        public IToolButton CreateToolButton() { return new ToolButton(); }
        public IAction CreateAction() { return new Action(); }
        public IImage CreateImage() { return new Image(); }

        public void AddExtensionToPrimaryPanel(IUIPanelExtension panel)
        {
            Panels.Add(new KeyValuePair<string, UIPanelExtension>("Основная панель", (UIPanelExtension)panel));
        }

        public void AddExtensionToActionsPanel(IUIPanelExtension panel, ViewType viewType)
        {
            Panels.Add(new KeyValuePair<string, UIPanelExtension>("Панель действий " + viewType, (UIPanelExtension)panel));
        }

        /// <summary>
        /// This stub writes the icon, title and text to the console instead of showing a message
        /// window as Renga does.
        /// </summary>
        public void ShowMessageBox(MessageIcon icon, string title, string text)
        {
            Console.WriteLine("[{0}] {1}: {2}", icon, title, text);
        }
    }

    public class UIPanelExtension : IUIPanelExtension
    {
        private readonly List<object> items = new List<object>();

        public void AddSplitButton(ISplitButton splitButton) { items.Add(splitButton); }
        public void AddToolButton(IAction action) { items.Add(action); }

        // Действия панели: у кнопки с выпадающим списком сначала главное, затем остальные
        public List<Action> Actions
        {
            get
            {
                var result = new List<Action>();
                foreach (var item in items)
                {
                    if (item is SplitButton button)
                    {
                        result.Add(button.Main);
                        result.AddRange(button.Items);
                    }
                    else result.Add((Action)item);
                }
                return result;
            }
        }
    }

    public class SplitButton : ISplitButton
    {
        public SplitButton(Action main) { Main = main; }
        public Action Main { get; }
        public List<Action> Items { get; } = new List<Action>();
        public void AddAction(IAction action) { Items.Add((Action)action); }
    }

    public class ToolButton : IToolButton
    {
    }

    public class Image : IImage
    {
        public string FilePath { get; private set; }
        /// <summary>
        /// This stub only records the path and never reads the file, unlike Renga, which loads the
        /// image from it.
        /// </summary>
        public void LoadFromFile(string path) { FilePath = path; }
    }

    public class Action : IAction
    {
        internal readonly List<ActionEventSource> Sources = new List<ActionEventSource>();

        public string DisplayName { get; set; }
        public bool Enabled { get; set; } = true;
        public IImage Icon { get; set; }

        // Пользователь нажал кнопку действия
        public void Trigger()
        {
            foreach (var source in Sources.ToArray())
                source.Raise();
        }
    }

    public class ActionEventSource : IDisposable
    {
        private Action action;

        public ActionEventSource(IAction action)
        {
            this.action = (Action)action;
            this.action.Sources.Add(this);
        }

        public event EventHandler Triggered;

        internal void Raise() { Triggered?.Invoke(this, EventArgs.Empty); }

        public void Dispose()
        {
            action?.Sources.Remove(this);
            action = null;
        }
    }

    public class Selection : ISelection
    {
        private int[] ids = new int[0];
        internal event EventHandler Changed;

        public Array GetSelectedObjects() { return (int[])ids.Clone(); }

        // Пользователь выделил объекты модели (пустой список снимает выделение)
        public void Select(params int[] objectIds)
        {
            ids = objectIds;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class SelectionEventSource : IDisposable
    {
        private readonly Selection selection;

        public SelectionEventSource(ISelection selection)
        {
            this.selection = (Selection)selection;
            this.selection.Changed += OnChanged;
        }

        public event EventHandler ModelSelectionChanged;

        private void OnChanged(object sender, EventArgs e) { ModelSelectionChanged?.Invoke(this, EventArgs.Empty); }

        public void Dispose()
        {
            selection.Changed -= OnChanged;
        }
    }
}
