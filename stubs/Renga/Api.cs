// Заменитель API Renga (САПР не восстанавливается): только типы и члены, которые вызывает расширение.
using System;

namespace Renga
{
    public interface IPlugin
    {
        bool Initialize(string pluginFolder);
        void Stop();
    }

    public interface IUI
    {
        IUIPanelExtension CreateUIPanelExtension();
        ISplitButton CreateSplitButton(IAction action);
        IToolButton CreateToolButton();
        IAction CreateAction();
        IImage CreateImage();
        void AddExtensionToPrimaryPanel(IUIPanelExtension panel);
        void AddExtensionToActionsPanel(IUIPanelExtension panel, ViewType viewType);
        void ShowMessageBox(MessageIcon icon, string title, string text);
    }

    public interface IUIPanelExtension
    {
        void AddSplitButton(ISplitButton splitButton);
        void AddToolButton(IAction action);
    }

    public interface ISplitButton
    {
        void AddAction(IAction action);
    }

    public interface IToolButton
    {
    }

    public interface IImage
    {
        void LoadFromFile(string path);
    }

    public interface ISelection
    {
        Array GetSelectedObjects();
    }

    public enum ViewType
    {
        ViewType_View3D
    }

    public enum MessageIcon
    {
        MessageIcon_Info,
        MessageIcon_Warning
    }

    public interface IProject
    {
        IProjectInfo ProjectInfo { get; }
        IPropertyManager PropertyManager { get; }
        IModel Model { get; }
        IOperation CreateOperation();
        IEntityCollection EquipmentStyles { get; }
        IEntityCollection MechanicalEquipmentStyles { get; }
        IEntityCollection Assemblies { get; }
        IEntityCollection ColumnStyles { get; }
        IEntityCollection BeamStyles { get; }
        IEntityCollection ElementStyles { get; }
        IEntityCollection PlateStyles { get; }
    }

    public interface IProjectInfo
    {
        string UniqueIdS { get; }
    }

    public interface IEntity
    {
    }

    public interface IOperation
    {
        void Start();
        void Apply();
        void Rollback();
    }

    public interface IModel
    {
        IModelObjectCollection GetObjects();
    }

    public interface IModelObjectCollection
    {
        int Count { get; }
        IModelObject GetByIndex(int index);
        IModelObject GetById(int id);
    }

    public interface IModelObject
    {
        string Name { get; }
        Guid ObjectType { get; }
        string ObjectTypeS { get; }
        IParameterContainer GetParameters();
        IPropertyContainer GetProperties();
        IQuantityContainer GetQuantities();
    }

    public interface IGuidCollection
    {
        int Count { get; }
        Guid Get(int index);
    }

    public interface IParameterContainer
    {
        IGuidCollection GetIds();
        IParameter Get(Guid id);
    }

    public interface IParameterDefinition
    {
        string Text { get; }
    }

    public interface IParameter
    {
        IParameterDefinition Definition { get; }
        string IdS { get; }
        ParameterValueType ValueType { get; }
        double GetDoubleValue();
        string GetStringValue();
        int GetIntValue();
        bool GetBoolValue();
        void SetDoubleValue(double value);
        void SetStringValue(string value);
        void SetIntValue(int value);
        void SetBoolValue(bool value);
    }

    public interface IPropertyContainer
    {
        IGuidCollection GetIds();
        IProperty Get(Guid id);
        IProperty GetS(string idS);
    }

    public interface IProperty
    {
        Guid Id { get; }
        string IdS { get; }
        string Name { get; }
        PropertyType Type { get; }
        double GetAngleValue(AngleUnit unit);
        double GetAreaValue(AreaUnit unit);
        bool GetBooleanValue();
        double GetDoubleValue();
        string GetEnumerationValue();
        int GetIntegerValue();
        double GetLengthValue(LengthUnit unit);
        bool GetLogicalValue();
        double GetMassValue(MassUnit unit);
        string GetStringValue();
        double GetVolumeValue(VolumeUnit unit);
    }

    public interface IQuantityContainer
    {
        IQuantity Get(Guid id);
    }

    public interface IQuantity
    {
        QuantityType Type { get; }
        double AsLength(LengthUnit unit);
        double AsVolume(VolumeUnit unit);
        int AsCount();
        double AsMass(MassUnit unit);
        double AsArea(AreaUnit unit);
    }

    public interface IPropertyManager
    {
        int PropertyCount { get; }
        Guid GetPropertyId(int index);
        string GetPropertyIdS(int index);
        string GetPropertyName(Guid id);
        string GetPropertyNameS(string idS);
        bool IsPropertyRegistered(Guid id);
        bool IsPropertyAssignedToType(Guid propertyId, Guid typeId);
        bool IsPropertyAssignedToTypeS(string propertyIdS, string typeIdS);
        IPropertyDescription CreatePropertyDescription(string name, PropertyType type);
        void RegisterProperty2(Guid id, IPropertyDescription description);
        void AssignPropertyToType(Guid propertyId, Guid typeId);
        void SetExpression(Guid propertyId, Guid typeId, string expression);
        void SetCSVExportFlag(Guid propertyId, Guid typeId, bool flag);
    }

    public interface IPropertyDescription
    {
        void SetEnumerationItems(Array items);
    }

    public enum PropertyType
    {
        PropertyType_Undefined,
        PropertyType_Angle,
        PropertyType_Area,
        PropertyType_Boolean,
        PropertyType_Double,
        PropertyType_Enumeration,
        PropertyType_Integer,
        PropertyType_Length,
        PropertyType_Logical,
        PropertyType_Mass,
        PropertyType_String,
        PropertyType_Volume
    }

    public enum ParameterValueType
    {
        ParameterValueType_Double,
        ParameterValueType_String,
        ParameterValueType_Int,
        ParameterValueType_Bool
    }

    public enum QuantityType
    {
        QuantityType_Length,
        QuantityType_Volume,
        QuantityType_Count,
        QuantityType_Mass,
        QuantityType_Area
    }

    public enum LengthUnit
    {
        LengthUnit_Meters,
        LengthUnit_Millimeters
    }

    public enum MassUnit
    {
        MassUnit_Kilograms
    }

    public enum VolumeUnit
    {
        VolumeUnit_Meters3
    }

    // Типы объектов модели; идентификаторы придуманы для заменителя, кроме оборудования (его передаёт CableTraySettings)
    public static class ObjectTypes
    {
        public static readonly Guid Equipment = new Guid("{5D2F3734-5A49-4504-90B1-0676F0F25DA7}");
        public static readonly Guid MechanicalEquipment = new Guid("{1B7E4D2A-3C55-4F0E-9A61-0D2B6C8E7F11}");
        public static readonly Guid AssemblyInstance = new Guid("{2C8F5E3B-4D66-4A1F-8B72-1E3C7D9F8A22}");
        public static readonly Guid Element = new Guid("{3D9A6F4C-5E77-4B2A-9C83-2F4D8EAA9B33}");
        public static readonly Guid Beam = new Guid("{4EAB7A5D-6F88-4C3B-AD94-3A5E9FBBAC44}");
        public static readonly Guid Plate = new Guid("{5FBC8B6E-7A99-4D4C-BEA5-4B6FAACCBD55}");
        public static readonly Guid Column = new Guid("{6ACD9C7F-8BAA-4E5D-8FB6-5C7ABBDDCE66}");
    }

    // Параметры объекта, в которых лежит идентификатор его стиля (целое)
    public static class ParameterIds
    {
        public static readonly Guid AssemblyId = new Guid("{7BDEAD8A-9CBB-4F6E-9AC7-6D8BCCEEDF77}");
        public static readonly Guid ColumnStyleId = new Guid("{8CEFBE9B-ADCC-4A7F-ABD8-7E9CDDFFEA88}");
        public static readonly Guid BeamStyleId = new Guid("{9DFACFAC-BEDD-4B8A-BCE9-8FADEEAAFB99}");
        public static readonly Guid BuildingElementStyleId = new Guid("{AE0BD0BD-CFEE-4C9B-8DFA-9ABEFFBBACAA}");
        public static readonly Guid PlateProfileStyleId = new Guid("{BF1CE1CE-DAFF-4DAC-9E0B-ABCFAACCBDBB}");
        public static readonly Guid AirEquipmentStyleId = new Guid("{CA2DF2DF-EBAA-4EBD-AF1C-BCDABBDDCECC}");
        public static readonly Guid MepEquipmentStyleId = new Guid("{DB3EA3EA-FCBB-4FCE-B02D-CDEBCCEEDFDD}");
    }

    public static class QuantityIds
    {
        public static readonly Guid NominalWidth = new Guid("{EC4FB4FB-ADCC-4ADF-813E-DEFCDDFFEAEE}");
    }
}
