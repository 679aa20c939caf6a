// Заменитель проекта Renga: проект из простого файла модели (объекты, стили, параметры, свойства, количества), без геометрии и без вычисления формул.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Renga
{
    public class Project : IProject
    {
        private readonly Dictionary<string, EntityCollection> collections = new Dictionary<string, EntityCollection>();
        private readonly Model model = new Model();
        private readonly PropertyManager manager = new PropertyManager();
        private ProjectInfo info = new ProjectInfo(Guid.Empty.ToString("B"));

        public IProjectInfo ProjectInfo { get { return info; } }
        public IPropertyManager PropertyManager { get { return manager; } }
        public IModel Model { get { return model; } }
        public IOperation CreateOperation() { return new Operation(); }
        public IEntityCollection EquipmentStyles { get { return Styles("EquipmentStyles"); } }
        public IEntityCollection MechanicalEquipmentStyles { get { return Styles("MechanicalEquipmentStyles"); } }
        public IEntityCollection Assemblies { get { return Styles("Assemblies"); } }
        public IEntityCollection ColumnStyles { get { return Styles("ColumnStyles"); } }
        public IEntityCollection BeamStyles { get { return Styles("BeamStyles"); } }
        public IEntityCollection ElementStyles { get { return Styles("ElementStyles"); } }
        public IEntityCollection PlateStyles { get { return Styles("PlateStyles"); } }

        private EntityCollection Styles(string name)
        {
            EntityCollection styles;
            return collections.TryGetValue(name, out styles) ? styles : new EntityCollection(Guid.Empty);
        }

        // Тип по имени: коллекция стилей модели, тип объекта из ObjectTypes или сам guid
        public Guid TypeId(string name)
        {
            EntityCollection styles;
            if (collections.TryGetValue(name, out styles))
                return styles.TypeId;
            return IdByName(typeof(ObjectTypes), name);
        }

        public string TypeName(Guid typeId)
        {
            foreach (var styles in collections)
            {
                if (styles.Value.TypeId == typeId)
                    return styles.Key;
            }
            var field = typeof(ObjectTypes).GetFields().FirstOrDefault(f => (Guid)f.GetValue(null) == typeId);
            return field != null ? field.Name : typeId.ToString("B");
        }

        private static Guid IdByName(Type holder, string name)
        {
            var field = holder.GetField(name);
            return field != null ? (Guid)field.GetValue(null) : Guid.Parse(name);
        }

        internal static object ParseValue(string text, Type type)
        {
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        // Строки файла: «вид | поле | поле ...», строки param, prop и quantity относятся к последнему style или object
        public static Project Load(string path)
        {
            var project = new Project();
            Entity current = null;
            foreach (var line in File.ReadAllLines(path).Select(l => l.Trim()))
            {
                if (line == "" || line.StartsWith("#"))
                    continue;
                var f = line.Split('|').Select(x => x.Trim()).ToArray();
                switch (f[0])
                {
                    case "project":
                        project.info = new ProjectInfo(f[1]);
                        break;
                    case "collection":
                        project.collections[f[1]] = new EntityCollection(Guid.Parse(f[2]));
                        break;
                    case "property":
                        var description = new PropertyDescription(f[3], (PropertyType)Enum.Parse(typeof(PropertyType), "PropertyType_" + f[2]));
                        if (f.Length > 4)
                            description.Items = f[4].Split(';');
                        project.manager.Register(Guid.Parse(f[1]), f[1], description);
                        break;
                    case "assign":
                        project.manager.AssignPropertyToType(Guid.Parse(f[1]), project.TypeId(f[2]));
                        break;
                    case "style":
                        var styles = project.collections[f[1]];
                        current = new Entity(project, int.Parse(f[2]), f[3], styles.TypeId);
                        styles.Entities.Add(current);
                        break;
                    case "object":
                        current = new ModelObject(project, int.Parse(f[1]), f[3], project.TypeId(f[2]));
                        project.model.Objects.Add((ModelObject)current);
                        break;
                    case "param":
                        var valueType = (ParameterValueType)Enum.Parse(typeof(ParameterValueType), "ParameterValueType_" + f[3]);
                        current.Parameters.Add(new Parameter(IdByName(typeof(ParameterIds), f[1]), f[2], valueType, ParseValue(f[4], Parameter.ClrType(valueType))));
                        break;
                    case "prop":
                        var id = Guid.Parse(f[1]);
                        current.Values[id] = ParseValue(f[2], Property.ClrType(project.manager.Find(id).Type));
                        break;
                    case "quantity":
                        var quantityType = (QuantityType)Enum.Parse(typeof(QuantityType), "QuantityType_" + f[2]);
                        ((ModelObject)current).Quantities[IdByName(typeof(QuantityIds), f[1])] = new Quantity(quantityType, double.Parse(f[3], CultureInfo.InvariantCulture));
                        break;
                    default:
                        throw new FormatException(path + ": непонятная строка «" + line + "»");
                }
            }
            return project;
        }
    }

    public class ProjectInfo : IProjectInfo
    {
        public ProjectInfo(string uniqueIdS) { UniqueIdS = uniqueIdS; }
        public string UniqueIdS { get; }
    }

    public class Operation : IOperation
    {
        // Правки заменитель вносит сразу: отмены нет, Rollback их не возвращает
        public void Start() { }
        public void Apply() { }
        public void Rollback() { }
    }

    public class Model : IModel, IModelObjectCollection
    {
        public List<ModelObject> Objects { get; } = new List<ModelObject>();
        public IModelObjectCollection GetObjects() { return this; }
        public int Count { get { return Objects.Count; } }
        public IModelObject GetByIndex(int index) { return Objects[index]; }
        public IModelObject GetById(int id) { return Objects.Find(o => o.Id == id); }
    }

    public class EntityCollection : IEntityCollection
    {
        public EntityCollection(Guid typeId) { TypeId = typeId; }
        public Guid TypeId { get; }
        public List<Entity> Entities { get; } = new List<Entity>();
        public IEntity GetById(int id) { return Entities.Find(e => e.Id == id); }
        public Array GetIds() { return Entities.Select(e => e.Id).ToArray(); }
    }

    public class GuidCollection : IGuidCollection
    {
        private readonly List<Guid> ids;
        public GuidCollection(IEnumerable<Guid> ids) { this.ids = ids.ToList(); }
        public int Count { get { return ids.Count; } }
        public Guid Get(int index) { return ids[index]; }
    }

    // Стиль или объект: параметры и значения свойств, назначенных его типу
    public class Entity : IEntity, IParameterContainer, IPropertyContainer
    {
        private readonly Project project;

        public Entity(Project project, int id, string name, Guid typeId)
        {
            this.project = project;
            Id = id;
            Name = name;
            TypeId = typeId;
        }

        public int Id { get; }
        public string Name { get; }
        public Guid TypeId { get; }
        public List<Parameter> Parameters { get; } = new List<Parameter>();
        public Dictionary<Guid, object> Values { get; } = new Dictionary<Guid, object>();

        private PropertyManager Manager { get { return (PropertyManager)project.PropertyManager; } }

        IGuidCollection IParameterContainer.GetIds() { return new GuidCollection(Parameters.Select(p => p.Id)); }
        IParameter IParameterContainer.Get(Guid id) { return Parameters.Find(p => p.Id == id); }

        IGuidCollection IPropertyContainer.GetIds()
        {
            return new GuidCollection(Manager.Properties.Where(p => Manager.IsPropertyAssignedToType(p.Id, TypeId)).Select(p => p.Id));
        }

        public IProperty Get(Guid id)
        {
            return Manager.IsPropertyAssignedToType(id, TypeId) ? new Property(Manager.Find(id), this) : null;
        }

        public IProperty GetS(string idS)
        {
            Guid id;
            return Guid.TryParse(idS, out id) ? Get(id) : null;
        }
    }

    public class ModelObject : Entity, IModelObject
    {
        public ModelObject(Project project, int id, string name, Guid typeId) : base(project, id, name, typeId) { }

        public Quantities Quantities { get; } = new Quantities();
        public Guid ObjectType { get { return TypeId; } }
        public string ObjectTypeS { get { return TypeId.ToString("B"); } }
        public IParameterContainer GetParameters() { return this; }
        public IPropertyContainer GetProperties() { return this; }
        public IQuantityContainer GetQuantities() { return Quantities; }
    }

    public class ParameterDefinition : IParameterDefinition
    {
        public ParameterDefinition(string text) { Text = text; }
        public string Text { get; }
    }

    public class Parameter : IParameter
    {
        public Parameter(Guid id, string text, ParameterValueType valueType, object value)
        {
            Id = id;
            Definition = new ParameterDefinition(text);
            ValueType = valueType;
            Value = value;
        }

        public Guid Id { get; }
        public object Value { get; private set; }
        public IParameterDefinition Definition { get; }
        public string IdS { get { return Id.ToString("B"); } }
        public ParameterValueType ValueType { get; }

        internal static Type ClrType(ParameterValueType valueType)
        {
            switch (valueType)
            {
                case ParameterValueType.ParameterValueType_Double: return typeof(double);
                case ParameterValueType.ParameterValueType_Int: return typeof(int);
                case ParameterValueType.ParameterValueType_Bool: return typeof(bool);
                default: return typeof(string);
            }
        }

        public double GetDoubleValue() { return (double)Value; }
        public string GetStringValue() { return (string)Value; }
        public int GetIntValue() { return (int)Value; }
        public bool GetBoolValue() { return (bool)Value; }
        public void SetDoubleValue(double value) { Value = value; }
        public void SetStringValue(string value) { Value = value; }
        public void SetIntValue(int value) { Value = value; }
        public void SetBoolValue(bool value) { Value = value; }
    }

    public class PropertyDescription : IPropertyDescription
    {
        public PropertyDescription(string name, PropertyType type)
        {
            Name = name;
            Type = type;
        }

        public Guid Id { get; internal set; }
        public string IdS { get; internal set; }
        public string Name { get; }
        public PropertyType Type { get; }
        public string[] Items { get; set; } = new string[0];

        public void SetEnumerationItems(Array items) { Items = items.Cast<object>().Select(i => i.ToString()).ToArray(); }
    }

    // Значение свойства у стиля или объекта; длины хранятся в миллиметрах, остальное в основных единицах
    public class Property : IProperty
    {
        private readonly PropertyDescription description;
        private readonly Entity owner;

        public Property(PropertyDescription description, Entity owner)
        {
            this.description = description;
            this.owner = owner;
        }

        public Guid Id { get { return description.Id; } }
        public string IdS { get { return description.IdS; } }
        public string Name { get { return description.Name; } }
        public PropertyType Type { get { return description.Type; } }

        // Значение, заданное объекту, или значение по умолчанию
        public object Value
        {
            get
            {
                object value;
                if (owner.Values.TryGetValue(Id, out value))
                    return value;
                var type = ClrType(Type);
                return type == typeof(string) ? "" : Activator.CreateInstance(type);
            }
        }

        internal static Type ClrType(PropertyType type)
        {
            switch (type)
            {
                case PropertyType.PropertyType_Boolean:
                case PropertyType.PropertyType_Logical:
                    return typeof(bool);
                case PropertyType.PropertyType_Integer:
                    return typeof(int);
                case PropertyType.PropertyType_String:
                case PropertyType.PropertyType_Enumeration:
                    return typeof(string);
                default:
                    return typeof(double);
            }
        }

        /// <summary>
        /// The unit argument is ignored for angle here, and for mass and volume below, so the
        /// stored number comes back unchanged; Renga converts the value to the requested unit.
        /// </summary>
        public double GetAngleValue(AngleUnit unit) { return (double)Value; }
        public double GetAreaValue(AreaUnit unit) { return Quantity.Area((double)Value, unit); }
        public bool GetBooleanValue() { return (bool)Value; }
        public double GetDoubleValue() { return (double)Value; }
        public string GetEnumerationValue() { return (string)Value; }
        public int GetIntegerValue() { return (int)Value; }
        public double GetLengthValue(LengthUnit unit) { return Quantity.Length((double)Value, unit); }
        public bool GetLogicalValue() { return (bool)Value; }
        public double GetMassValue(MassUnit unit) { return (double)Value; }
        public string GetStringValue() { return (string)Value; }
        public double GetVolumeValue(VolumeUnit unit) { return (double)Value; }
    }

    public class Quantities : Dictionary<Guid, Quantity>, IQuantityContainer
    {
        public IQuantity Get(Guid id)
        {
            Quantity quantity;
            return TryGetValue(id, out quantity) ? quantity : null;
        }
    }

    public class Quantity : IQuantity
    {
        private readonly double value;

        public Quantity(QuantityType type, double value)
        {
            Type = type;
            this.value = value;
        }

        public QuantityType Type { get; }

        internal static double Length(double millimeters, LengthUnit unit)
        {
            return unit == LengthUnit.LengthUnit_Meters ? millimeters / 1000 : millimeters;
        }

        internal static double Area(double meters2, AreaUnit unit)
        {
            return unit == AreaUnit.AreaUnit_Millimeters2 ? meters2 * 1e6 : unit == AreaUnit.AreaUnit_Centimeters2 ? meters2 * 1e4 : meters2;
        }

        public double AsLength(LengthUnit unit) { return Length(value, unit); }
        public double AsVolume(VolumeUnit unit) { return value; }
        public int AsCount() { return (int)value; }
        public double AsMass(MassUnit unit) { return value; }
        public double AsArea(AreaUnit unit) { return Area(value, unit); }
    }

    public class PropertyManager : IPropertyManager
    {
        public List<PropertyDescription> Properties { get; } = new List<PropertyDescription>();
        public List<KeyValuePair<Guid, Guid>> Assignments { get; } = new List<KeyValuePair<Guid, Guid>>();
        public Dictionary<KeyValuePair<Guid, Guid>, string> Expressions { get; } = new Dictionary<KeyValuePair<Guid, Guid>, string>();

        internal PropertyDescription Find(Guid id)
        {
            var description = Properties.Find(p => p.Id == id);
            if (description == null)
                throw new ArgumentException("Свойство не зарегистрировано: " + id.ToString("B"));
            return description;
        }

        // Идентификатор хранится в том виде, в каком его записал проект
        internal void Register(Guid id, string idS, PropertyDescription description)
        {
            if (IsPropertyRegistered(id))
                throw new ArgumentException("Свойство уже зарегистрировано: " + idS);
            description.Id = id;
            description.IdS = idS;
            Properties.Add(description);
        }

        public int PropertyCount { get { return Properties.Count; } }
        public Guid GetPropertyId(int index) { return Properties[index].Id; }
        public string GetPropertyIdS(int index) { return Properties[index].IdS; }
        public string GetPropertyName(Guid id) { return Find(id).Name; }
        public string GetPropertyNameS(string idS) { return GetPropertyName(Guid.Parse(idS)); }
        public bool IsPropertyRegistered(Guid id) { return Properties.Exists(p => p.Id == id); }

        public bool IsPropertyAssignedToType(Guid propertyId, Guid typeId)
        {
            return Assignments.Contains(new KeyValuePair<Guid, Guid>(propertyId, typeId));
        }

        public bool IsPropertyAssignedToTypeS(string propertyIdS, string typeIdS)
        {
            return IsPropertyAssignedToType(Guid.Parse(propertyIdS), Guid.Parse(typeIdS));
        }

        public IPropertyDescription CreatePropertyDescription(string name, PropertyType type)
        {
            return new PropertyDescription(name, type);
        }

        public void RegisterProperty2(Guid id, IPropertyDescription description)
        {
            Register(id, id.ToString("B"), (PropertyDescription)description);
        }

        public void AssignPropertyToType(Guid propertyId, Guid typeId)
        {
            Find(propertyId);
            if (!IsPropertyAssignedToType(propertyId, typeId))
                Assignments.Add(new KeyValuePair<Guid, Guid>(propertyId, typeId));
        }

        public void SetExpression(Guid propertyId, Guid typeId, string expression)
        {
            Expressions[new KeyValuePair<Guid, Guid>(propertyId, typeId)] = expression;
        }

        // Экспорт в CSV заменитель не делает
        public void SetCSVExportFlag(Guid propertyId, Guid typeId, bool flag) { }
    }
}
