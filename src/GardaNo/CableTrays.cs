/*
 * Collects cable trays, their covers and their shelves from the open Renga model, prices them
 * against quantities stored in a SQLite database, and writes report rows back to that database; it
 * also registers project properties and formulas read from the database and switches the "С
 * крышкой" parameter of selected equipment. GetData is the core pass: it refills three private
 * lists (trays, covers, shelves) that PrepareDataReport and PrepareDataReportTest then read, so
 * those lists are only meaningful after GetData has run. Every property id that decides whether an
 * object is a tray, and what its codes are, comes from the settings object. UploadDataToDB writes
 * the tray and cover rows that GetCountCovers later queries, so covers are counted from whatever
 * was uploaded earlier.
 */
using Renga;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Globalization;

namespace gardano
{
    internal class CableTrays
    {
        /// <summary>
        /// Holds the configured property ids (tray flag, size code, cover code, shelf count,
        /// support step, assembly mark) that every model scan uses; it is built once in the
        /// constructor from the same connection.
        /// </summary>
        private CableTraySettings settings { get; set; }

        public SQLiteConnection Connection { get; set; }
        /// <summary>
        /// The host application; Project and ProjectGuidS are read through it on every access, so
        /// they follow whichever project is currently open.
        /// </summary>
        public IApplication RengaApp { get; set; }
        public IProject Project
        {
            get { return RengaApp.Project; }
        }

        public CableTrays(SQLiteConnection connection, IApplication rengaApp)
        {
            Connection = connection;
            RengaApp = rengaApp;
            // The settings object receives this instance as well as the connection; it must be
            // created before any scan because all tray checks read its property ids.
            settings = new CableTraySettings(Connection, this);
            // The three lists must exist before GetData runs, because GetData clears them instead
            // of creating new ones.
            Cabletraysdata = new List<CableTrayObject>();
            Coverstraysdata = new List<CableTrayObject>();
            Partitionsdata = new List<CableTrayObject>();
        }

        public string ProjectGuidS
        {
            get { return RengaApp.Project.ProjectInfo.UniqueIdS; }
        }

        /// <summary>
        /// Returns false unconditionally; no settings are inspected.
        /// </summary>
        public bool CheckSettings()
        {
            return false;
        }

        public void UpdateSettings()
        {
            // Hands editing of the configured property ids to the settings object; later scans
            // pick up the new ids because they read settings on each call.
            settings.EditParameters();
        }

        /// <summary>
        /// Sort comparison for property lists: null entries sort before any non-null entry, and two
        /// nulls are equal; otherwise entries are ordered by Name using the string's default
        /// culture-aware comparison.
        /// </summary>
        static int CompareObjectData(ObjectData x, ObjectData y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                return -1;
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
                return x.Name.CompareTo(y.Name);
            }
        }

        // Загрузка списка свойств (параметров) в объект
        public List<ObjectData> LoadProperties(IPropertyContainer properties)
        {
            // Cписок свойств
            List<ObjectData> PropertiesData = new List<ObjectData>();

            // A null container produces an empty list rather than an exception, which
            // LoadStylesProperties relies on when a collection has no usable style.
            if (properties != null)
                {
                // Список Guid
                var ids = properties.GetIds();

                // The ids collection is walked by index; each id is resolved back to its property
                // object, and entries that resolve to null are skipped.
                for (int j = 0; j < ids.Count; j++)
                {
                    // Получаем свойство по guid
                    var propItem = properties.Get(ids.Get(j));
                    if (propItem != null)
                    {
                        // Добавляем свойство в список
                        ObjectData PropertyItem = new ObjectData();

                        // Проверка по guid (пока неизвестно - может быть добавлены повторы - так нельзя)
                        var Duplicate = PropertiesData.Find(x => x.GuidS == propItem.IdS);

                        // Only the first property with a given string id is kept, so a repeated id
                        // adds nothing to the list.
                        if (Duplicate == null)
                        {
                            PropertyItem.Name = propItem.Name;
                            PropertyItem.GuidS = propItem.IdS;
                            PropertyItem.guid = propItem.Id;
                            PropertiesData.Add(PropertyItem);
                        }
                    }   
                }
            }

            // The result is sorted by name, so callers get an alphabetical list regardless of the
            // container's own order.
            PropertiesData.Sort(CompareObjectData);

            return PropertiesData;
        }

        // загружает свойства объекта по его типу
        public List<ObjectData> LoadObjectProperties(Guid objectTypeGuid)

        {
            // Scans every property registered in the project's property manager, not only those on
            // some object, and keeps those assigned to the given object type.
            List<ObjectData> PropertiesData = new List<ObjectData>();
            IPropertyManager PropManager = Project.PropertyManager;
            var cnt = PropManager.PropertyCount;
            for (int i = 0; i < cnt; i++)
            {
                var PropertyGuid = PropManager.GetPropertyId(i);
                var PropertyGuidS = PropManager.GetPropertyIdS(i);

                // Assignment is tested with Guid values here; LoadObjectPropertiesS does the same
                // test with string ids.
                if (PropManager.IsPropertyAssignedToType(PropertyGuid, objectTypeGuid))
                { 
                    ObjectData PropertyItem = new ObjectData();
                    PropertyItem.Name = PropManager.GetPropertyName(PropertyGuid);
                    PropertyItem.GuidS = PropertyGuidS;
                    PropertyItem.guid = PropertyGuid;
                    PropertiesData.Add(PropertyItem);
                }
            }
            PropertiesData.Sort(CompareObjectData);
            return PropertiesData;
        }


        // загружает свойства объекта по его типу, тип указывается guid'ом в виде строки
        public List<ObjectData> LoadObjectPropertiesS(string objectTypeGuid)

        {
            List<ObjectData> PropertiesData = new List<ObjectData>();
            IPropertyManager PropManager = Project.PropertyManager;
            var cnt = PropManager.PropertyCount;
            for (int i = 0; i < cnt; i++)
            {
                var PropertyGuid = PropManager.GetPropertyId(i);
                var PropertyGuidS = PropManager.GetPropertyIdS(i);

                // Same scan as LoadObjectProperties, but assignment is checked with string ids, so
                // the caller can pass a type id kept as text.
                if (PropManager.IsPropertyAssignedToTypeS(PropertyGuidS, objectTypeGuid))
                {
                    ObjectData PropertyItem = new ObjectData();
                    PropertyItem.Name = PropManager.GetPropertyName(PropertyGuid);
                    PropertyItem.GuidS = PropertyGuidS;
                    PropertyItem.guid = PropertyGuid;
                    PropertiesData.Add(PropertyItem);
                }
            }
            PropertiesData.Sort(CompareObjectData);
            return PropertiesData;
        }


        //загружает список свойств у элементов из библиотеки
        public List<ObjectData> LoadStylesProperties(IEntityCollection RengaStyles)
        {
            // Only the first non-null style in the collection is used; its property list stands
            // for the whole collection, and an empty collection leaves RengaStyle null so
            // LoadProperties returns an empty list.
            IEntity RengaStyle = null;
            if (RengaStyles != null)
            {
                // Вещь
                foreach (int styleId in RengaStyles.GetIds())
                {
                    RengaStyle = RengaStyles.GetById(styleId);
                    if (RengaStyle != null)
                    { break; }
                }
                return LoadProperties(RengaStyle as IPropertyContainer);
            }
            else
            {
                return new List<ObjectData>();
            }
        }

        //загружает список параметров у элементов из библиотеки
        public List<ObjectData> LoadStyleParameters(IEntity objectStyle)
        {
            // Список
            List<ObjectData> PropertiesData = new List<ObjectData>();

            if (objectStyle != null)
            {
                // The style is treated as a parameter container; names come from each parameter's
                // definition text, and no Guid is stored, only the string id.
                var properties = objectStyle as IParameterContainer;
                var ids = properties.GetIds();
                for (int j = 0; j < ids.Count; j++)
                {
                    var propItem = properties.Get(ids.Get(j));
                    if (propItem != null)
                    {
                        // Добавляем свойство в список
                        ObjectData PropertyItem = new ObjectData();
                        PropertyItem.Name = propItem.Definition.Text;
                        PropertyItem.GuidS = propItem.IdS;
                        PropertiesData.Add(PropertyItem);
                    }
                }
            }

            // Parameters are sorted by their definition text, matching the ordering of the
            // property lists.
            PropertiesData.Sort(CompareObjectData);

            return PropertiesData;
        }

        // вытаскивает количество крышек для лотка
        private long GetCountCovers(string traycode, string covercode)
        {
            // Starts at 1 so that a tray with no matching row in TbCableTrayCovers still counts
            // one cover per tray.
            long CountCovers=1; // по умолчанию стоит значение, которое нельзя использовать, но будем это иметь в виду в отчете
            // Both codes are bound as parameters; a null code is sent as an empty string, which
            // simply matches no row and leaves the default of 1.
            using var cmd = new SQLiteCommand("Select QUANTITY From TbCableTrayCovers tbCTC Where tbCTC.TRAYCODE = @traycode AND tbCTC.COVERCODE = @covercode", Connection);
            cmd.Parameters.AddWithValue("@traycode", traycode ?? "");
            cmd.Parameters.AddWithValue("@covercode", covercode ?? "");
            using var reader = cmd.ExecuteReader();
            // Проверяем 
            if (reader.HasRows)
            {
                // вообще не должны найти одной записи, но мало-ли
                while (reader.Read()) 
                { 
                    // SQLite returns integer columns as Int64, hence the cast to long; if several
                    // rows match, the last one read wins.
                    CountCovers = (long)reader["QUANTITY"]; 
                }
            }
            return CountCovers;
        }

        // вытаскивает количество и код полки для лотка
        private (string partitionCode, long partitionCount) GetPartitionData(string traycode)
        {
            string partitionCode = "";
            // Defaults mean: no shelf code and one shelf per tray when the tray code has no row in
            // TbCableTrayPartitions.
            long partitionCount = 1; // по умолчанию стоит значение, которое нельзя использовать, но будем это иметь в виду в отчете
            using var cmd = new SQLiteCommand("Select PARTITIONCODE, QUANTITY From TbCableTrayPartitions tbCTC Where tbCTC.TRAYCODE = @traycode", Connection);
            cmd.Parameters.AddWithValue("@traycode", traycode ?? "");
            using var reader = cmd.ExecuteReader();
            // Проверяем 
            if (reader.HasRows)
            {
                // вообще не должны найти одной записи, но так можно сделать на будущее
                while (reader.Read())
                {
                    // When several rows match, the code and quantity both come from the last row
                    // read, so they always belong to the same row.
                    partitionCode = (string)reader["PARTITIONCODE"];
                    partitionCount = (long)reader["QUANTITY"];
                }
            }
            return (partitionCode, partitionCount);
        }
        // загружает список свойств элемента проекта 
        public List<ObjectData> LoadStyleProperties(IEntity RengaStyle)
        {
            // A style that is not a property container becomes null after the cast and yields an
            // empty list.
            return LoadProperties(RengaStyle as IPropertyContainer);
        }

        //загружает список свойств элементов. используем при формировании формулы для свойств. 
        public List<ObjectData> LoadEquipmentStyleProperties()
        {
            // Reads the property list of the first equipment style in the project.
            return LoadStylesProperties(Project.EquipmentStyles);
        }

        /// <summary>
        /// Filled by GetData with one entry per tray object found; PrepareDataReport writes each
        /// entry as its own row.
        /// </summary>
        private List<CableTrayObject> Cabletraysdata { get; set; }
        /// <summary>
        /// Cover entries aggregated by cover code: objCount sums cover quantities, objCurrentCount
        /// sums those quantities scaled by each tray's length multiplier.
        /// </summary>
        private List<CableTrayObject> Coverstraysdata { get; set; }
        /// <summary>
        /// Shelf entries aggregated by shelf code in the same way as covers.
        /// </summary>
        private List<CableTrayObject> Partitionsdata { get; set; }

        public void GetData()
        {
            // получаем элементы
            IModelObjectCollection ModelObjects = RengaApp.Project.Model.GetObjects();
            // The count is taken once before the loop; the loop then reads objects by index.
            int ModelObjectsCnt = ModelObjects.Count;

            // очищаем список найденных лотков
            Cabletraysdata.Clear();
            // Clearing all three lists makes repeated calls start from zero instead of adding to
            // earlier totals.
            Coverstraysdata.Clear();
            Partitionsdata.Clear();

            // Пробегаем по элементам модели
            for (int i = 0; i < ModelObjectsCnt; i++)
            {                
                var ModelObject = ModelObjects.GetByIndex(i);

                // Если нашли мы лоток...
                if (ModelObject.ObjectType == ObjectTypes.Equipment) 
                {
                    // Equipment objects are the only ones that get covers, shelves and length
                    // scaling; other object kinds are handled in the second branch below.
                    CableTrayObject CurrentTray = new CableTrayObject(ModelObject);
                    // Если нашли в типоразмере проекта или библиотеки проекта такое свойство, то продолжаем
                    // Проверяем лоток или нет, традиционный способ через свойство                    
                    object TrayValue = CurrentTray.GetStylePropertyValueByIdS(settings.CabletrayPropertyIdS, RengaApp.Project);
                    // The assembly mark read here later suffixes tray and cover codes, unless it
                    // is empty or equals "Нет" in any letter case.
                    string F5AssemblyMarkValue = (string)CurrentTray.GetStylePropertyValueByIdS(settings.AssembliesF5PropertyIdS, Project);

                    // Stays 1 unless the section is non-standard and has a length value; it scales
                    // the tray's current quantity and the cover and shelf quantities derived from
                    // it.
                    double objectMultiplicator = 1;
                    object currCountObject = CurrentTray.GetStyleParameterValueByName("Длина лотка", Project);
                    object cableTrayTypeObject = CurrentTray.GetStyleParameterValueByName("Тип лотка", Project);
                    object nonStandardSectionObject = CurrentTray.GetStyleParameterValueByName("Нестандартная секция", Project);
                    
                    if (cableTrayTypeObject != null)
                    {
                        // && binds tighter than ||, so this branch runs when "Нестандартная
                        // секция" is true, or when the tray type equals "Пользовательские
                        // размеры"; the type test is reached only when "Тип лотка" is not null.
                        if (nonStandardSectionObject != null && (bool)nonStandardSectionObject || (string)cableTrayTypeObject == "Пользовательские размеры")
                        {                                                        
                            int standardSectionLength = 0;
                            string itemName = (string)CurrentTray.GetStylePropertyValueByName("Наименование", Project); //проверяем, что пользователь не попытался подсунуть лоток вместо секции
                            // The standard section length is taken from the item name only if the
                            // name contains "лоток" or "Лоток"; the checks go from 6000 down, so a
                            // name containing both "6000" and "3000" gives 6000.
                            if (itemName.Contains("лоток") || itemName.Contains("Лоток"))
                            {
                                if (itemName.Contains("6000"))
                                {
                                    standardSectionLength = 6000;
                                }
                                else if (itemName.Contains("4000"))
                                {
                                    standardSectionLength = 4000;
                                }
                                else if (itemName.Contains("3000"))
                                {
                                    standardSectionLength = 3000;
                                }
                                else if (itemName.Contains("2000"))
                                {
                                    standardSectionLength = 2000;
                                }
                                else
                                {
                                    standardSectionLength = 0;
                                }
                            }
                            if (currCountObject != null)
                            {
                                // Example: mounted length 4500 and a name containing "3000" give
                                // 4500 / 3000 = 1.5 sections; with no standard length found the
                                // raw length itself becomes the multiplier.
                                double currCount = (double)currCountObject;
                                if (standardSectionLength > 0) //если длина определена, то делим смонтированную длину на стандартную
                                {
                                    currCount = currCount / standardSectionLength;
                                }
                                objectMultiplicator = currCount;
                            }
                        }
                    }

                    // Only objects whose style has the configured tray flag set to true are
                    // counted; a missing flag value leaves the object out.
                    if (TrayValue != null && (bool)TrayValue == true)
                    {
                        // Код типоразмера лотка
                        CurrentTray.Code = (string)CurrentTray.GetStylePropertyValueByIdS(settings.KeyPropertyIdS, Project);
                        // Шаг крепления лотка
                        CurrentTray.MountingPitch = (double)CurrentTray.GetPropertyValueByIdS(settings.SupportsStepPropertyIdS);
                        // лоток с крышкой или нет
                        object withCover = CurrentTray.GetStyleParameterValueByName("С крышкой", Project);
                        // Covers are added only when the style parameter "С крышкой" exists and is
                        // true.
                        if (withCover != null && (bool)withCover)
                        {
                            // Если лоток с крышками, то добавляем эти крышки в список крышек (если их еще не было)
                            CableTrayObject CoverObj = new CableTrayObject(ModelObject);
                            // Код типоразмера крышки                        
                            CoverObj.Code = (string)CurrentTray.GetStylePropertyValueByIdS(settings.CoversPropertyIdS, Project);

                            // код лотка для поиска крышек: в базе он записан с маркой сборки, как при выгрузке
                            string coverTrayCode = CurrentTray.Code;
                            // Both the cover code and the tray code used for lookup get the
                            // assembly-mark suffix, because UploadDataToDB stores both with the
                            // same suffix in TbCableTrayCovers.
                            if (!string.IsNullOrEmpty(F5AssemblyMarkValue) && !string.Equals(F5AssemblyMarkValue, "Нет", StringComparison.OrdinalIgnoreCase))
                            {
                                CoverObj.Code = CoverObj.Code + '_' + F5AssemblyMarkValue;
                                coverTrayCode = CurrentTray.Code + '_' + F5AssemblyMarkValue;
                            }
                            // Example: two trays sharing a cover code, each with 2 covers in the
                            // table and multipliers 1 and 1.5, end with objCount 4 and
                            // objCurrentCount 2 + 3 = 5.
                            long covercount = GetCountCovers(coverTrayCode, CoverObj.Code);
                            // Если нашли код типоразмера крышки                        
                            if (CoverObj.Code != "")
                            {
                                // Covers are merged by code, so the list holds one entry per
                                // distinct cover code.
                                var FindCoverObj = Coverstraysdata.Find(x => x.Code == CoverObj.Code);
                                if (FindCoverObj != null)
                                {
                                    //Информация о крышке уже была
                                    FindCoverObj.objCount = FindCoverObj.objCount + covercount; // увеличим по количеству из расширения
                                    FindCoverObj.objCurrentCount = FindCoverObj.objCurrentCount + objectMultiplicator*covercount; // увеличим по количеству из расширения
                                }
                                else
                                {
                                    // Новая крышка
                                    CoverObj.objCount = covercount;
                                    CoverObj.objCurrentCount = objectMultiplicator * covercount; // будем растягивать по одной крышке из расширения
                                    Coverstraysdata.Add(CoverObj);
                                }
                            }
                        }

                        // количество полок
                        CurrentTray.PartitionsCount = (int)CurrentTray.GetPropertyValueByIdS(settings.PartitionsPropertyIdS);
                        // если не нулевое количество полок, то добавляем полки
                        if (CurrentTray.PartitionsCount > 0)
                        {
                            // Если лоток с полками, то добавляем эти полки в список полок (если их еще не было)
                            CableTrayObject PartitionObj = new CableTrayObject(ModelObject);
                            // Код типоразмера полки и количество полок по коду типоразмера лотка
                            (string partitionCode, long partitionCount) = GetPartitionData(CurrentTray.Code);
                            PartitionObj.Code = partitionCode;       
                            // количество полок умножается по количеству полок, указанном в параметрах объекта
                            long partitioncount = partitionCount * CurrentTray.PartitionsCount;

                            // Если нашли код типоразмера полки                        
                            var FindPartitionObj = Partitionsdata.Find(x => x.Code == PartitionObj.Code);
                            if (FindPartitionObj != null)
                            {
                                //Информация о полке уже была
                                FindPartitionObj.objCount = FindPartitionObj.objCount+partitioncount;
                                FindPartitionObj.objCurrentCount = FindPartitionObj.objCurrentCount + objectMultiplicator * partitioncount;
                            }
                            else
                            {
                                // Новая полка
                                PartitionObj.objCount = partitioncount;
                                PartitionObj.objCurrentCount = objectMultiplicator * partitioncount;
                                Partitionsdata.Add(PartitionObj);
                            }
                        }

                        // регистрируем сам лоток        
                        CurrentTray.objCount = 1;
                        // A tray always counts as 1 object, while its current quantity is the
                        // section multiplier, e.g. 1.5 for the 4500/3000 case above.
                        CurrentTray.objCurrentCount = objectMultiplicator;
                        if (!string.IsNullOrEmpty(F5AssemblyMarkValue) && !string.Equals(F5AssemblyMarkValue, "Нет", StringComparison.OrdinalIgnoreCase))
                        {
                            // The suffix is applied only now, after the cover and shelf lookups,
                            // so the shelf query above used the plain code.
                            CurrentTray.Code = CurrentTray.Code + '_' + F5AssemblyMarkValue;
                        }
                        Cabletraysdata.Add(CurrentTray);
                    }
                }
            
                // Assemblies, elements, beams and plates carrying the tray flag are registered as
                // trays with count 1, no length scaling, no covers and no shelves.
                if (ModelObject.ObjectType == ObjectTypes.AssemblyInstance || ModelObject.ObjectType == ObjectTypes.Element || ModelObject.ObjectType == ObjectTypes.Beam || ModelObject.ObjectType == ObjectTypes.Plate)
                {
                    CableTrayObject CurrentTray = new CableTrayObject(ModelObject);
                    // Если нашли в типоразмере проекта или библиотеки проекта такое свойство, то продолжаем
                    // Проверяем лоток или нет, традиционный способ через свойство
                    
                    object TrayValue = null;
                    TrayValue = CurrentTray.GetStylePropertyValueByIdS(settings.CabletrayPropertyIdS, RengaApp.Project);
                    
                    if (TrayValue != null && (bool)TrayValue == true)
                    {
                        // Код типоразмера лотка
                        object tempCode = CurrentTray.GetStylePropertyValueByIdS(settings.KeyPropertyIdS, RengaApp.Project);
                        // A missing size code leaves Code at whatever the tray object started with
                        // rather than assigning null.
                        if (tempCode != null)
                        { CurrentTray.Code = (string)tempCode; }
                        // регистрируем сам лоток        
                        CurrentTray.objCount = 1;
                        CurrentTray.objCurrentCount = 1;
                        Cabletraysdata.Add(CurrentTray);
                    }                    
                }

            }
        }

        //вставка параметра в свойное меню объекта
        //parameter - параметр, расширенные свойства
        private void SetParameterValue(IParameter parameter, object value)
        {
            //ParameterValueType_Double, ParameterValueType_String, ParameterValueType_Int, ParameterValueType_Bool,
            //ParameterValueType_Point, ParameterValueType_Point2D, ParameterValueType_Placement, ParameterValueType_Placement2D, ParameterValueType_ObjectReference
            switch (parameter.ValueType)
            {
                // The value is cast to match the parameter's declared type, so a value of another
                // type makes the cast throw; point, placement and reference parameters are left
                // unchanged.
                case ParameterValueType.ParameterValueType_Double:
                    parameter.SetDoubleValue((double)value);
                    break;
                case ParameterValueType.ParameterValueType_String:
                    parameter.SetStringValue((string)value);
                    break;
                case ParameterValueType.ParameterValueType_Int:
                    parameter.SetIntValue((int)value);
                    break;
                case ParameterValueType.ParameterValueType_Bool:
                    parameter.SetBoolValue((bool)value);
                    break;
                default:
                    break;
            }
        }

        // загружает список
        public void PrepareDataReportTest()
        {
            // Refreshes the lists first, then shows only the tray list in a modal dialog; covers
            // and shelves are not passed to the form.
            GetData();
            FormProgress fPr = new FormProgress();
            fPr.FillListBox(Cabletraysdata);
            fPr.ShowDialog();
        }

        //смена статуса открытия
        public void ChangeCoverStatus(IModelObject modelObject, bool opened)
        {
            CableTrayObject trayItem = new CableTrayObject(modelObject);
            object TrayValue = trayItem.GetStylePropertyValueByIdS(settings.CabletrayPropertyIdS, RengaApp.Project);
            // Objects without the configured tray flag set to true are left unchanged.
            if (TrayValue != null && (bool)TrayValue == true)
            {
                trayItem.Code = (string)trayItem.GetStylePropertyValueByIdS(settings.KeyPropertyIdS, Project);

                // If the style has no "С крышкой" parameter, no operation is started and nothing
                // changes.
                var openState = trayItem.GetStyleParameterByName("С крышкой", Project);
                if (openState != null)
                {
                    // The parameter change is wrapped in a project operation that is started
                    // before the write and applied after it.
                    var oper = Project.CreateOperation();
                    oper.Start();
                    SetParameterValue(openState, opened);
                    oper.Apply();
                }
            }
        }

        //открыть все крышки лотков
        public void TraysCoversOpen()
        {
            // Works only on the current selection; ids that no longer resolve to a model object
            // are skipped.
            var activeObjects = (int[])RengaApp.Selection.GetSelectedObjects();
            var objCollection = RengaApp.Project.Model.GetObjects();

            foreach (var objId in activeObjects)
            {
                var obj = objCollection.GetById(objId);
                if (obj != null)
                {
                    if (obj.ObjectType == ObjectTypes.Equipment)
                    {
                        // Opening writes false into "С крышкой", so the tray is shown without a
                        // cover.
                        ChangeCoverStatus(obj, false);
                    }
                }
            }
        }

        //закрыть все крышки лотков
        public void TraysCoversClose()
        {
            var activeObjects = (int[])RengaApp.Selection.GetSelectedObjects();
            var objCollection = RengaApp.Project.Model.GetObjects();

            foreach (var objId in activeObjects)
            {
                var obj = objCollection.GetById(objId);
                if (obj != null)
                {
                    if (obj.ObjectType == ObjectTypes.Equipment)
                    {
                        // Closing writes true into "С крышкой", so the tray is shown with its
                        // cover.
                        ChangeCoverStatus(obj, true);
                    }
                }
            }
        }

        // тип свойства по его наименованию
        public PropertyType TypeByName(string typeName)
        {
            try
            {
                // Maps the Russian type names stored in the database to Renga property types; both
                // spellings of volume are accepted, and any other name, including null, gives
                // Undefined.
                switch (typeName)
                {
                    case "Строка":
                        return PropertyType.PropertyType_String;// Тип строки 
                    case "Действительное число":
                        return PropertyType.PropertyType_Double;// Тип действительного числа 
                    case "Целое число":
                        return PropertyType.PropertyType_Integer;// Тип целого числа
                    case "Длина":
                        return PropertyType.PropertyType_Length;// Тип длины	                
                    case "Площадь":
                        return PropertyType.PropertyType_Area;// Тип площади	                
                    case "Объем":
                    case "Объём":
                        return PropertyType.PropertyType_Volume;// Тип объема
                    case "Перечисление":
                        return PropertyType.PropertyType_Enumeration;// Тип перечисления	                
                    case "Булевый":
                        return PropertyType.PropertyType_Boolean;// Тип переключателя (Да-Нет)
                    case "Логический":
                        return PropertyType.PropertyType_Logical;// Логический тип	                
                    case "Масса":
                        return PropertyType.PropertyType_Mass;// Тип массы	                
                    case "Угол":
                        return PropertyType.PropertyType_Angle; // Тип угла
                    default:
                        return PropertyType.PropertyType_Undefined;
                }
            }
            catch
            {
                // Undefined is the value AddPropertiesToProject uses to skip creating a property.
                return PropertyType.PropertyType_Undefined;
            }
        }

        // проверка на существование свойства по guid
        public bool IsPropertyGuidExists(Guid propid)
        {
            var PropManager = Project.PropertyManager;
            return PropManager.IsPropertyRegistered(propid);
        }

        public bool IsPropertyGuidSExists(string propidS)
        {
            var PropManager = Project.PropertyManager;
            // A string that is not a valid GUID returns false without asking the property manager.
            bool isGuid = Guid.TryParse(propidS, out Guid Propguid);
            if (!isGuid) return false;
            return PropManager.IsPropertyRegistered(Propguid);
        }

        public bool IsPropertyNameExists(string propname)
        {
            var PropManager = Project.PropertyManager;
            var propertyCount = PropManager.PropertyCount;
            for (int i = 0; i < propertyCount; i++)
            {
                var propertyGuid = PropManager.GetPropertyIdS(i);
                var tempname = PropManager.GetPropertyNameS(propertyGuid);
                // Names are compared ordinally ignoring case, and the scan stops at the first
                // match.
                if (string.Equals(tempname, propname, StringComparison.OrdinalIgnoreCase)) return true;
            }

            return false;
        }

        /// <summary>
        /// Creation, enumeration items, registration under the given id and assignment to the type
        /// all happen in one operation, so either all take effect or the rollback undoes them.
        /// </summary>
        public void CreateStyleProperty(Guid propids, string propname, Guid objstyletype, PropertyType proptype, Array Enumdata)
        {
            var PropManager = Project.PropertyManager;
            var op = Project.CreateOperation();
            try
            {
                op.Start();
                var propdescription = PropManager.CreatePropertyDescription(propname, proptype);
                // Enumeration items are set only for enumeration properties; for other types
                // Enumdata is ignored.
                if (proptype == PropertyType.PropertyType_Enumeration)
                {
                    propdescription.SetEnumerationItems(Enumdata);
                }
                PropManager.RegisterProperty2(propids, propdescription);
                PropManager.AssignPropertyToType(propids, objstyletype);
                op.Apply();
            }
            catch
            {
                // Any failure is rolled back and not rethrown, so the caller only learns the
                // outcome by checking registration again, as AddPropertiesToProject does.
                op.Rollback();
            }
        }

        public void SetPropertyExpression(Guid propGuid, Guid objectTypeGuid, string propexp)
        {
            var PropManager = Project.PropertyManager;
            PropManager.IsPropertyAssignedToType(propGuid, objectTypeGuid);
            var op = Project.CreateOperation();
            // The expression is set inside its own operation, and the property's CSV export flag
            // for that type is switched off in the same operation.
            op.Start();
            PropManager.SetExpression(propGuid, objectTypeGuid, propexp);
            PropManager.SetCSVExportFlag(propGuid, objectTypeGuid, false);
            op.Apply();
        }

        public void AddPropertiesToProject()
        {
            try
            {
                //берём данные из локальной базы
                using var cmd = new SQLiteCommand("Select * from TbPropertyFormula", Connection);
                // Each row of TbPropertyFormula describes one property: id, type name, display
                // name, target object type, optional formula and optional enumeration items.
                using var reader = cmd.ExecuteReader();
                // Проверяем содержимое
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        var sPropGuid = reader["PGUID"].ToString();
                        var sPropType = reader["PROPERTYTYPE"].ToString();
                        var sName = reader["PNAME"].ToString();
                        var sObjTypeGuid = reader["OBJECTTYPEGUID"].ToString();
                        var sFormula = reader["FORMULA"].ToString();
                        var sEnums = reader["ENUMERATIONDATA"].ToString();
                        var sCSVFlag = reader["CSVEXPORTFLAG"];

                        Guid PropGuid;
                        // An unparseable id becomes Guid.Empty; such rows are never created,
                        // though an empty id can still pass the existence check below.
                        if (!Guid.TryParse(sPropGuid, out PropGuid))
                            PropGuid = Guid.Empty;

                        Guid objectTypeGuid;
                        if (!Guid.TryParse(sObjTypeGuid, out objectTypeGuid))
                            objectTypeGuid = Guid.Empty;

                        var PropManager = Project.PropertyManager;
 
                        if (IsPropertyGuidExists(PropGuid))
                        {
                            // An already registered property is only assigned to the row's type if
                            // it is not yet assigned; an assignment failure is ignored and the row
                            // goes on to the formula step.
                            if (!PropManager.IsPropertyAssignedToType(PropGuid, objectTypeGuid))
                            {
                                try 
                                { 
                                    PropManager.AssignPropertyToType(PropGuid, objectTypeGuid);
                                }
                                catch
                                { }                                
                            }
                        }
                        else
                        {
                            var pType = TypeByName(sPropType);
                            string[] stringSeparators = new string[] { "\r\n", "\n" };
                            // Enumeration items are one per line, with either Windows or Unix line
                            // breaks; the split keeps empty entries.
                            string[] Enumdata = sEnums.Split(stringSeparators, StringSplitOptions.None);
                            // A new property is created only when its type name is known and both
                            // ids parsed; otherwise the row adds nothing.
                            if (pType != PropertyType.PropertyType_Undefined && PropGuid != Guid.Empty && objectTypeGuid != Guid.Empty)
                                CreateStyleProperty(PropGuid, sName, objectTypeGuid, pType, Enumdata);
                        }

                        // Если есть формула, то формируем ее
                        if (sFormula != "" && IsPropertyGuidExists(PropGuid))
                        { SetPropertyExpression(PropGuid, objectTypeGuid, sFormula); }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error in reading or processing shows a message and is rethrown, so rows
                // after the failing one are not processed.
                MessageBox.Show("Ошибка добавления свойств:" + ex.Message);
                throw;
            }
        }

        // Выгружает данные из проекта в Базу данных
        public void UploadDataToDB()
        {
            // получаем элементы
            IModelObjectCollection ModelObjects = RengaApp.Project.Model.GetObjects();
            int ModelObjectsCnt = ModelObjects.Count; 
            
            for (int i = 0; i < ModelObjectsCnt; i++)
            {
                var ModelObject = ModelObjects.GetByIndex(i);

                // Если нашли мы лоток...
                if (ModelObject.ObjectType == ObjectTypes.Equipment)
                {
                    // Only Equipment objects with the tray flag set are uploaded; the other object
                    // kinds handled by GetData are not written here.
                    CableTrayObject CurrentTray = new CableTrayObject(ModelObject);
                    // Если нашли в типоразмере проекта или библиотеки проекта такое свойство, то продолжаем
                    // Проверяем лоток или нет, традиционный способ через свойство
                    object TrayValue = CurrentTray.GetStylePropertyValueByIdS(settings.CabletrayPropertyIdS, RengaApp.Project);
                    if (TrayValue != null && (bool)TrayValue == true)
                    {
                        // Код типоразмера лотка
                        CurrentTray.Code = (string)CurrentTray.GetStylePropertyValueByIdS(settings.KeyPropertyIdS, Project);
                        // Шаг крепления лотка
                        CurrentTray.MountingPitch = (double)CurrentTray.GetPropertyValueByIdS(settings.SupportsStepPropertyIdS);

                        // ще мы еще можем плучить доп. информацию для системы учета
                        string note = (string)CurrentTray.GetPropertyValueByIdS("{ff2e904e-04e4-4f6e-b5d4-a6fa7a7d2cda}");
                        // комбинированная система
                        string combiSyst = (string)CurrentTray.GetStylePropertyValueByIdS("{618E91DE-9145-4079-AFCC-416150A8EBF2}", Project);
                        // команда комбинированной системы
                        string combiSystTeam = (string)CurrentTray.GetStylePropertyValueByIdS("{3398CC6A-AEEF-4396-B1D0-485EBF9DD950}", Project);
                        // обозначение
                        string designation = (string)CurrentTray.GetStylePropertyValueByIdS("{03107734-A4A2-4C00-9FD6-7C93149DE315}", Project);
                        // Код типоразмера крышки                        
                        string coverType = (string)CurrentTray.GetStylePropertyValueByIdS(settings.CoversPropertyIdS, Project);
                        // длина лотка
                        int trayLength = (int)CurrentTray.GetPropertyValueByIdS("{8995ac9a-1ec1-4436-86f2-ec3019df75fb}");
                        //поставщик
                        string provider = "АО \"\"Пример\"\"";
                        // масса 1 м лотка
                        double mass1m = (double)CurrentTray.GetStylePropertyValueByIdS("{942B1B61-FA9B-422A-8BA9-F185996734E0}", Project);
                        // код типоразмера лотка
                        string CodeTray = CurrentTray.Code;

                        // CODE gets the assembly-mark suffix while ARTICLE keeps the plain size
                        // code, so the same article can appear under several codes.
                        string F5AssemblyMarkValue = (string)CurrentTray.GetStylePropertyValueByIdS(settings.AssembliesF5PropertyIdS, Project);
                        if (!string.IsNullOrEmpty(F5AssemblyMarkValue) && !string.Equals(F5AssemblyMarkValue, "Нет", StringComparison.OrdinalIgnoreCase))
                        {
                            CodeTray = CodeTray + '_' + F5AssemblyMarkValue;
                        }

                        // The length is in millimetres, e.g. 3000 becomes 3.00 metres for the
                        // QUANTITY column.
                        double tempTrayLength = trayLength/1000.0; // переведем в метры, общая масса - номинальная масса 1 м лотка*длина

                        // добавляем новый лоток
                        var cmd = new SQLiteCommand($"INSERT INTO TbCableTrays(CODE, ARTICLE, NAME, COMBITECHSYSTEM, UNITS, DESIGNATION, MASS,RPOVIDER, QUANTITY) VALUES(@code,@article,@name,@combisyst,@units,@designation,{mass1m.ToString("0.00", CultureInfo.InvariantCulture)}, @provider, {tempTrayLength.ToString("0.00", CultureInfo.InvariantCulture)})", Connection);
                        cmd.Parameters.AddWithValue("@code", CodeTray ?? "");
                        cmd.Parameters.AddWithValue("@article", CurrentTray.Code ?? "");
                        cmd.Parameters.AddWithValue("@name", note ?? "");
                        cmd.Parameters.AddWithValue("@combisyst", combiSyst ?? "");
                        cmd.Parameters.AddWithValue("@units", combiSystTeam ?? "");
                        cmd.Parameters.AddWithValue("@designation", designation ?? "");
                        cmd.Parameters.AddWithValue("@provider", provider);
                        try 
                        { 
                            // A failed insert for one tray is ignored, and its cover row is still
                            // attempted.
                            cmd.ExecuteNonQuery(); 
                        }
                        catch { }
                        // добавляем крышки
                        // Если код крышки не пустой, то формируем запись в таблице - крышки для лотков
                        if (coverType!=null && coverType!="")
                        {
                            // сколько прикрывает обычно крышка
                            int coverCntTray = 1;
                            // если длина более 2.5 метра, то 2 крышки
                            if (trayLength > 2500) { coverCntTray = 2; }
                            // если есть доп. код артикула для крышек крышек то добавляем его
                            if (!string.IsNullOrEmpty(F5AssemblyMarkValue) && !string.Equals(F5AssemblyMarkValue, "Нет", StringComparison.OrdinalIgnoreCase))
                            {
                                // The cover code gets the same suffix as the tray code, which is
                                // the pair GetData later looks up in GetCountCovers.
                                coverType = coverType + '_' + F5AssemblyMarkValue;
                            }
                            
                            var cmd2 = new SQLiteCommand($"INSERT INTO TbCableTrayCovers(TRAYCODE, COVERCODE, COMBITECHSYSTEM, QUANTITY) VALUES(@traycode,@covercode,@combisyst,{coverCntTray})", Connection);
                            cmd2.Parameters.AddWithValue("@traycode", CodeTray ?? "");
                            cmd2.Parameters.AddWithValue("@covercode", coverType);
                            cmd2.Parameters.AddWithValue("@combisyst", combiSyst ?? "");
                            try 
                            { 
                                // Cover insert errors are ignored in the same way as tray insert
                                // errors.
                                cmd2.ExecuteNonQuery(); 
                            }
                            catch { }
                        }
                    }
                }
            } // зацикливание по модели

            // The message appears once after the whole model is scanned, even if some inserts
            // failed.
            MessageBox.Show("Выгрузка завершена");
        }

        /// <summary>
        /// Rebuilds TbTraysInProject from the current model: every row is deleted first, not only
        /// those of the current project, then trays, covers and shelves are inserted with the
        /// current project's id.
        /// </summary>
        public void PrepareDataReport()
        {
            // Очистим список лотков в проекте
            using var cmdDel = new SQLiteCommand("DELETE FROM TbTraysInProject", Connection);
            cmdDel.ExecuteNonQuery();
            // GetData must run after the delete and before the inserts, because the inserts read
            // the lists it fills.
            GetData();
            // формируем список лотков, крышек и полок в любом случае
            // Максимальный список получится если все параметры пересекающиеся будут приводить к положительным условиям
            // Формируем лотки
            for (int i = 0; i < Cabletraysdata.Count; i++)
            {
                // Support step uses two decimals and current quantity three, both with the
                // invariant culture so the values form valid SQL numbers.
                string MountingPitch = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", Cabletraysdata[i].MountingPitch);
                string CC = string.Format(CultureInfo.InvariantCulture, "{0:0.000}", Cabletraysdata[i].objCurrentCount);
                using var cmd = new SQLiteCommand(
                    "INSERT INTO TbTraysInProject(CODE, MOUNTINGPITCH, QUANTITY, CURRENTQUANTITY,PROJECTGUID) VALUES(@code,"
                    + MountingPitch + ",1, " + CC + ", @projectguid)", Connection);
                cmd.Parameters.AddWithValue("@code", Cabletraysdata[i].Code ?? "");
                cmd.Parameters.AddWithValue("@projectguid", ProjectGuidS ?? "");
                // One row is written per tray object with QUANTITY 1; identical tray codes are not
                // merged here.
                cmd.ExecuteNonQuery();                
            }
            
            // Формируем крышки
            for (int i = 0; i < Coverstraysdata.Count; i++)
            {
                // Covers and shelves are already merged by code, so each gets one row with
                // MOUNTINGPITCH 0 and its summed counts.
                string CC = string.Format(CultureInfo.InvariantCulture, "{0:0.000}", Coverstraysdata[i].objCurrentCount);
                using var cmd = new SQLiteCommand(
                    "INSERT INTO TbTraysInProject(CODE,MOUNTINGPITCH,QUANTITY,CURRENTQUANTITY,PROJECTGUID) VALUES(@code,0," 
                    + Coverstraysdata[i].objCount.ToString()+","+ CC + ",@projectguid)", Connection);
                cmd.Parameters.AddWithValue("@code", Coverstraysdata[i].Code ?? "");
                cmd.Parameters.AddWithValue("@projectguid", ProjectGuidS ?? "");
                cmd.ExecuteNonQuery();
            }

            // Формируем полки
            for (int i = 0; i < Partitionsdata.Count; i++)
            {
                // Shelf rows follow the same layout as cover rows, including the entry with an
                // empty code when shelves had no table match.
                string CC = string.Format(CultureInfo.InvariantCulture, "{0:0.000}", Partitionsdata[i].objCurrentCount);
                using var cmd = new SQLiteCommand(
                    "INSERT INTO TbTraysInProject(CODE,MOUNTINGPITCH,QUANTITY,CURRENTQUANTITY,PROJECTGUID) VALUES(@code,0," 
                    + Partitionsdata[i].objCount.ToString() + "," + CC + ",@projectguid)", Connection);
                cmd.Parameters.AddWithValue("@code", Partitionsdata[i].Code ?? "");
                cmd.Parameters.AddWithValue("@projectguid", ProjectGuidS ?? "");
                cmd.ExecuteNonQuery();
            }

        }

    }
}
