/*
 * Registers the extension with Renga. A split button on the primary panel runs the report and
 * offers settings, property setup and database upload, and a toolbar in the 3D view offers open
 * and close cover actions. Each action's Triggered handler calls into a CableTrays instance, which
 * Initialize creates only after the SQLite database under the common application data folder
 * connects. Every ActionEventSource goes into m_eventSources so Stop can dispose it, and long
 * operations disable the application, then re-enable it in a finally block.
 */
using Renga;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Path = System.IO.Path;

namespace gardano
{
    public partial class CableTraysPlugin : Renga.IPlugin
    {
        private SQLiteDB curDB;
        /// <summary>
        /// Assigned in Initialize only when the database connects, and every action handler calls
        /// through it.
        /// </summary>
        private CableTrays cabletrays;

        private Renga.IAction openCoverAction;
        private Renga.IAction closeCoverAction;
        private Renga.IApplication app;
        /// <summary>
        /// Filled by each Create action method and emptied in Stop after each source is disposed.
        /// </summary>
        private List<Renga.ActionEventSource> m_eventSources;
        private Renga.SelectionEventSource m_selectionEventSource;
        /// <summary>
        /// These sources carry no Triggered handler; adding them to m_eventSources means Stop
        /// disposes them.
        /// </summary>
        private Renga.ActionEventSource m_OpenCoverSource;
        private Renga.ActionEventSource m_CloseCoverSource;
        /// <summary>
        /// The selection subscription and all actions are built first, then the database is
        /// connected. The method returns false when that connection fails.
        /// </summary>
        public bool Initialize(string pluginFolder)
        {
            app = new Renga.Application();
            Renga.IUI ui = app.UI;
            Renga.IUIPanelExtension mainUIPanel = ui.CreateUIPanelExtension();
            Renga.ISelection selection = app.Selection;
            m_selectionEventSource = new SelectionEventSource(selection);
            m_selectionEventSource.ModelSelectionChanged += new System.EventHandler(OnModelSelectionChanged);

            Renga.ISplitButton mainButton = ui.CreateSplitButton(this.CreateAction(ui, "Кабельные лотки и крепления"));
            mainButton.AddAction(this.CreateSettingsAction(ui, "Настройки расширения"));
            mainButton.AddAction(this.CreateAddPropertiesAction(ui, "Добавить (обновить) свойства"));
            mainButton.AddAction(this.CreateUploadAction(ui, "Выгрузить данные в базу"));



            mainUIPanel.AddSplitButton(mainButton);
            ui.AddExtensionToPrimaryPanel(mainUIPanel);

            Renga.IUIPanelExtension toolbarPanel = ui.CreateUIPanelExtension();
            Renga.IToolButton toolButton = ui.CreateToolButton();

            openCoverAction = CreateOpenCoverAction(ui, "Открыть крышки лотков");
            closeCoverAction = CreateCloseCoverAction(ui, "Закрыть крышки лотков");
            // The cover actions start enabled only when something is already selected;
            // OnModelSelectionChanged keeps this in step afterwards.
            openCoverAction.Enabled = selection.GetSelectedObjects().Length > 0;
            closeCoverAction.Enabled = selection.GetSelectedObjects().Length > 0;


            toolbarPanel.AddToolButton(openCoverAction);
            toolbarPanel.AddToolButton(closeCoverAction);

            ui.AddExtensionToActionsPanel(toolbarPanel, Renga.ViewType.ViewType_View3D);

            curDB = new SQLiteDB();

            // Fixed path under the machine-wide application data folder, so every user of the
            // machine opens the same file.
            var dbPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                "\\VALVANIA\\CableTrays\\cabletrays.db";
            if (curDB.Connect(dbPath))
            {
                // CableTrays gets its own new Renga.Application instance, separate from the app
                // field.
                cabletrays = new CableTrays(curDB.Connection, new Renga.Application());                
            }
            else
            {
                ui.ShowMessageBox(Renga.MessageIcon.MessageIcon_Warning, "Ошибка", "Не удалось подключиться к базе даных!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs on every model selection change and applies the same rule as Initialize: both cover
        /// actions are enabled exactly when at least one object is selected.
        /// </summary>
        private void OnModelSelectionChanged(object sender, EventArgs args)
        {
            Renga.ISelection selection = app.Selection;
            openCoverAction.Enabled = selection.GetSelectedObjects().Length > 0;
            closeCoverAction.Enabled = selection.GetSelectedObjects().Length > 0;
        }
        /// <summary>
        /// Releases what Initialize acquired: the database connection, the selection event source
        /// and each action event source.
        /// </summary>
        public void Stop()
        {
            curDB.Disconnect();
            m_selectionEventSource.Dispose();

            foreach (Renga.ActionEventSource eventSource in m_eventSources)
                eventSource.Dispose();

            m_eventSources.Clear();
        }

        private Renga.IAction CreateSettingsAction(Renga.IUI ui, string displayName)
        {
            Renga.IAction action = ui.CreateAction();
            action.DisplayName = displayName;

            Renga.IImage icon = ui.CreateImage();
            // Icons are loaded from the plugin assembly's folder: CodeBase is turned into a local
            // path through Uri, and the file name is appended to its directory.
            var iconPath = Path.GetDirectoryName(new System.Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath) + @"\settings.png";

            icon.LoadFromFile(iconPath);
            action.Icon = icon;

            Renga.ActionEventSource eventSource = new Renga.ActionEventSource(action);
            eventSource.Triggered += (s, e) =>
            {
                // The handler warns the user and then rethrows, so the exception still propagates
                // from the handler after the message.
                try
                {
                    cabletrays.UpdateSettings();
                }
                catch
                {
                    ui.ShowMessageBox(Renga.MessageIcon.MessageIcon_Warning, "Ошибка", "При обновлении настроек произошла ошибка");
                    throw;
                }
            };
            m_eventSources.Add(eventSource);

            return action;
        }

        private Renga.IAction CreateUploadAction(Renga.IUI ui, string displayName)
        {
            Renga.IAction action = ui.CreateAction();
            action.DisplayName = displayName;

            Renga.IImage icon = ui.CreateImage();
            var iconPath = Path.GetDirectoryName(new System.Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath) + @"\coveropen.png";

            icon.LoadFromFile(iconPath);
            action.Icon = icon;

            Renga.ActionEventSource eventSource = new Renga.ActionEventSource(action);
            // Unlike the other handlers, this one neither disables the application nor catches
            // exceptions from UploadDataToDB.
            eventSource.Triggered += (s, e) =>
            {
                cabletrays.UploadDataToDB();
            };
            m_eventSources.Add(eventSource);

            return action;
        }

        /// <summary>
        /// This action gets no icon.
        /// </summary>
        private Renga.IAction CreateAddPropertiesAction(Renga.IUI ui, string displayName)
        {
            Renga.IAction action = ui.CreateAction();
            action.DisplayName = displayName;

            Renga.ActionEventSource eventSource = new Renga.ActionEventSource(action);
            eventSource.Triggered += (s, e) =>
            {
                
                // The application stays disabled during the confirmation dialog and the property
                // update. The finally block re-enables it when the user answers No and when
                // AddPropertiesToProject throws.
                app.Enabled = false;
                try
                {
                    if (MessageBox.Show("Внимание! \r\n" +
                        "При добавлении свойств формулы могут быть изменены! Продолжить?",
                        "Добавление свойств",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                    {

                        cabletrays.AddPropertiesToProject();
                        ui.ShowMessageBox(Renga.MessageIcon.MessageIcon_Info, "Кабельные системы",
                            "Необходимые свойства добавлены в проект");
                    }
                }
                finally
                {
                    app.Enabled = true;
                }
               
                
                
            };

            m_eventSources.Add(eventSource);

            return action;
        }

        private Renga.IAction CreateOpenCoverAction(Renga.IUI ui, string displayName)
        {
            Renga.IAction action = ui.CreateAction();
            action.DisplayName = displayName;
            Renga.IImage icon = ui.CreateImage();

            // This source only registers the action for disposal; the second source created below
            // carries the handler.
            m_OpenCoverSource = new Renga.ActionEventSource(action);
            m_eventSources.Add(m_OpenCoverSource);
            var iconPath = System.IO.Path.GetDirectoryName(new System.Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath) + @"\coveropen.png";

            icon.LoadFromFile(iconPath);
            action.Icon = icon;

            Renga.ActionEventSource eventSource = new Renga.ActionEventSource(action);
            eventSource.Triggered += (s, e) =>
            {
                // The application is disabled for the whole of TraysCoversOpen, and finally
                // restores it so an exception cannot leave Renga disabled.
                app.Enabled = false;
                try
                {
                    cabletrays.TraysCoversOpen();
                }
                finally
                {
                    app.Enabled = true;
                }
            };
            m_eventSources.Add(eventSource);

            return action;
        }
        /// <summary>
        /// Mirrors CreateOpenCoverAction, with the close icon and TraysCoversClose.
        /// </summary>
        private Renga.IAction CreateCloseCoverAction(Renga.IUI ui, string displayName)
        {
            Renga.IAction action = ui.CreateAction();
            action.DisplayName = displayName;
            Renga.IImage icon = ui.CreateImage();

            m_CloseCoverSource = new Renga.ActionEventSource(action);
            m_eventSources.Add(m_CloseCoverSource);
            var iconPath = System.IO.Path.GetDirectoryName(new System.Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath) + @"\coverclose.png";

            icon.LoadFromFile(iconPath);
            action.Icon = icon;

            Renga.ActionEventSource eventSource = new Renga.ActionEventSource(action);
            eventSource.Triggered += (s, e) =>
            {
                app.Enabled = false;
                try
                {
                    cabletrays.TraysCoversClose();
                }
                finally
                {
                    app.Enabled = true;
                }
            };
            m_eventSources.Add(eventSource);

            return action;
        }
        private Renga.IAction CreateAction(Renga.IUI ui, string displayName)
        {
            Renga.IAction action = ui.CreateAction();
            action.DisplayName = displayName;

            Renga.IImage icon = ui.CreateImage();
            var iconPath = System.IO.Path.GetDirectoryName(new System.Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath) + @"\cabletray_w_table.png";

            icon.LoadFromFile(iconPath);
            action.Icon = icon;

            Renga.ActionEventSource eventSource = new Renga.ActionEventSource(action);
            eventSource.Triggered += (s, e) =>
            {
                // PrepareDataReport runs before CableTraysReport.ShowReport is called. If
                // preparation throws, ShowReport is skipped, and finally still re-enables the
                // application.
                app.Enabled = false;
                try
                {
                    cabletrays.PrepareDataReport();
                    CableTraysReport.ShowReport();
                }

                finally
                {
                    app.Enabled = true;
                }
            };
            m_eventSources.Add(eventSource);

            return action;
        }

        /// <summary>
        /// Creates m_eventSources before Initialize runs, because every Create action method adds
        /// to it.
        /// </summary>
        public CableTraysPlugin()
        {
            m_eventSources = new List<Renga.ActionEventSource>();
        }
    }
}
