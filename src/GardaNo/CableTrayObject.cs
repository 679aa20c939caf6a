/*
 * Wraps a Renga model object and reads values from it and from its style: typed parameter values,
 * property values in fixed units, and the nominal width quantity. Style lookups follow one path:
 * ObjectStyleParameterGUID picks the style-id parameter for the object's type, GetObjectStyleID
 * reads that parameter, GetObjectStyles picks the matching project style collection, and
 * GetObjectStyle fetches the style by that id. The ByName and ByIdS methods then search that
 * style's properties or parameters. The wrapped object is the only shared state, and every read
 * goes back to it, so results reflect the model at call time.
 */
using System;
using System.Linq;

namespace gardano
{
    public class ObjectData
    {
        public string Name { get; set; }
        public string GuidS { get; set; }
        public Guid guid { get; set; }
    }

    public class CableTrayObject 
    {
        public CableTrayObject(Renga.IModelObject MObj)
        {
            ModelObject = MObj;
        }
        
        /// <summary>
        /// Every forwarding member and lookup dereferences this object. The constructor assigns it,
        /// and if it is later set to null those members throw NullReferenceException.
        /// </summary>
        public Renga.IModelObject ModelObject { get; set; } = null;

        public string Name { get => ModelObject.Name;}

        public string Code { get; set; }
        public string ProductCode { get; set; }
        public int PartitionsCount { get; set; }
        public double MountingPitch { get; set; }
        private string fName;
        public string ObjectTypeS {  get => ModelObject.ObjectTypeS; }

        private Guid fObjectType;

        public Guid ObjectType {  get => ModelObject.ObjectType; }

        public long objCount { get; set; }
        public double objCurrentCount { get; set; }

        public override string ToString()
        {
            return ModelObject.Name;
        }

        /// <summary>
        /// Reads the parameter whose id sits at position 13 in the container's id list, so the
        /// result depends on the order GetIds returns. It returns 0 when there is no parameter
        /// container or no parameter for that id. The cast unboxes, so it expects an Int-valued
        /// parameter.
        /// </summary>
        public int StyleID
        {
            get
            {
                Renga.IParameterContainer parameters = ModelObject.GetParameters();
                if (parameters != null)
                {
                    var ids = parameters.GetIds();
                    var parameterStyleID = parameters.Get(ids.Get(13));
                    if (parameterStyleID != null)
                        return (int)GetParameterValue(parameterStyleID);
                    return 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// Scans parameters in id order and returns the first whose definition text contains "Стиль
        /// балки", using a case-sensitive substring match. It returns 0 when there is no container
        /// or no parameter matches.
        /// </summary>
        public int ObjectStyleID
        {
            get
            {
                Renga.IParameterContainer parameters = ModelObject.GetParameters();
                if (parameters != null)
                {
                    var ids = parameters.GetIds();
                    for (int i = 0; i < ids.Count; i++)

                    {
                        Guid id = ids.Get(i);
                        var parameter = parameters.Get(id);
                        if (parameter != null)
                        {
                            if (parameter.Definition.Text.Contains("Стиль балки"))
                            {
                                
                                return (int)GetParameterValue(parameter);
                            }
                        }
                    }
                }
                return 0;
            }
        }


        

        /// <summary>
        /// Boxes the parameter's value by its declared type: double, string, int or bool. Any other
        /// type yields null. Callers unbox the result, so the boxed runtime type must match the
        /// cast they use.
        /// </summary>
        private object GetParameterValue(Renga.IParameter parameter)
        {


            switch (parameter.ValueType) 
            {
                case Renga.ParameterValueType.ParameterValueType_Double:
                    return parameter.GetDoubleValue();

                case Renga.ParameterValueType.ParameterValueType_String:
                    return parameter.GetStringValue();

                case Renga.ParameterValueType.ParameterValueType_Int:
                    return parameter.GetIntValue();

                case Renga.ParameterValueType.ParameterValueType_Bool:
                    return parameter.GetBoolValue();

                default:
                    return null;
            }
        }

        /// <summary>
        /// Converts a property to a boxed value in fixed units: angles in degrees, lengths in
        /// metres, areas in m², volumes in m³ and masses in kg. Other listed types come back as
        /// stored, and unlisted types give null. For example, a 1500 mm length property returns
        /// 1.5.
        /// </summary>
        private object GetPropertyValue(Renga.IProperty property)
        {
         

            switch (property.Type)
            {
                case Renga.PropertyType.PropertyType_Angle:
                    return property.GetAngleValue(Renga.AngleUnit.AngleUnit_Degrees);

                case Renga.PropertyType.PropertyType_Double:
                    return property.GetDoubleValue();

                case Renga.PropertyType.PropertyType_String:
                    return property.GetStringValue();

                case Renga.PropertyType.PropertyType_Area:
                    return property.GetAreaValue(Renga.AreaUnit.AreaUnit_Meters2);

                case Renga.PropertyType.PropertyType_Boolean:
                    return property.GetBooleanValue();

                case Renga.PropertyType.PropertyType_Enumeration:
                    return property.GetEnumerationValue();

                case Renga.PropertyType.PropertyType_Integer:
                    return property.GetIntegerValue();

                case Renga.PropertyType.PropertyType_Length:
                    return property.GetLengthValue(Renga.LengthUnit.LengthUnit_Meters);

                case Renga.PropertyType.PropertyType_Logical:
                    return property.GetLogicalValue();

                case Renga.PropertyType.PropertyType_Mass:
                    return property.GetMassValue(Renga.MassUnit.MassUnit_Kilograms);

                case Renga.PropertyType.PropertyType_Volume:
                    return property.GetVolumeValue(Renga.VolumeUnit.VolumeUnit_Meters3);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Converts quantities the same way, except that length is in millimetres rather than
        /// metres. A length quantity and a length property of the same size therefore differ by a
        /// factor of 1000.
        /// </summary>
        private object GetQuantityValue(Renga.IQuantity quantity)
        {
            switch (quantity.Type)
            {
                case Renga.QuantityType.QuantityType_Length:
                    return quantity.AsLength(Renga.LengthUnit.LengthUnit_Millimeters);

                case Renga.QuantityType.QuantityType_Volume:
                    return quantity.AsVolume(Renga.VolumeUnit.VolumeUnit_Meters3);
             
                case Renga.QuantityType.QuantityType_Count:
                    return quantity.AsCount();

                case Renga.QuantityType.QuantityType_Mass:
                    return quantity.AsMass(Renga.MassUnit.MassUnit_Kilograms);

                case Renga.QuantityType.QuantityType_Area:
                    return quantity.AsArea(Renga.AreaUnit.AreaUnit_Meters2);
                default:
                    return null;
            }
        }



        /// <summary>
        /// Looks up a property of the object itself by its string id. It returns null when the id
        /// is absent or GetPropertyValue does not handle the property type.
        /// </summary>
        public object GetPropertyValueByIdS(string idS)
        {
            var property = ModelObject.GetProperties().GetS(idS);
            if (property != null)
            { 
                return GetPropertyValue(property);            
            }
            return null;
        }

        /// <summary>
        /// Unlike GetStylePropertyValueByName, this always searches EquipmentStyles with StyleID
        /// rather than the type-based style id, whatever the object's type. The name match is exact
        /// and case-sensitive, and the first property in id order wins.
        /// </summary>
        public object GetStyleEQPropertyValueByName(string PName, Renga.IProject project)
        {
            Renga.IEntityCollection EqStyles = project.EquipmentStyles;
            if (EqStyles != null)
            {
                Renga.IEntity EqStyle = EqStyles.GetById(StyleID);
                if (EqStyle == null)
                    return null;

                var properties = EqStyle as Renga.IPropertyContainer;

                var ids = properties.GetIds();
                for (int i = 0; i < ids.Count; i++)
                {
                    var prop = properties.Get(ids.Get(i));
                    if (prop != null && prop.Name == PName)
                        return GetPropertyValue(prop);
                }
      
                return null;
            }
            
            return null;
        }
        /// <summary>
        /// Resolves the style through GetObjectStyle and returns the first style property whose
        /// Name equals PName exactly. It returns null if the type has no style collection, the
        /// style is not found, or no property matches.
        /// </summary>
        public object GetStylePropertyValueByName(string PName, Renga.IProject project)
        {
            Renga.IEntity entity = GetObjectStyle(project);
            if (entity != null)
            {
                var properties = entity as Renga.IPropertyContainer;

                var ids = properties.GetIds();
                for (int i = 0; i < ids.Count; i++)
                {
                    var prop = properties.Get(ids.Get(i));
                    if (prop != null && prop.Name == PName)
                        return GetPropertyValue(prop);
                }

                return null;
            }
            return null;
        }

        /// <summary>
        /// Maps the object's type to the parameter that holds its style id: MechanicalEquipment
        /// maps to the air equipment style id and Equipment to the MEP equipment style id. Unlisted
        /// types get Guid.Empty. This list must stay in step with GetObjectStyles, because
        /// GetObjectStyle looks up the id read from here in the collection chosen there.
        /// </summary>
        public Guid ObjectStyleParameterGUID()
        {
            Guid ObjectType = ModelObject.ObjectType;

            if (ObjectType == Renga.ObjectTypes.AssemblyInstance)
            {
                return Renga.ParameterIds.AssemblyId;
            }
            else if (ObjectType == Renga.ObjectTypes.Column)
            {
                return Renga.ParameterIds.ColumnStyleId;                
            }
            else if (ObjectType == Renga.ObjectTypes.Beam)
            {
                return Renga.ParameterIds.BeamStyleId;                
            }
            else if (ObjectType == Renga.ObjectTypes.Element)
            {
                return Renga.ParameterIds.BuildingElementStyleId;                
            }
            else if (ObjectType == Renga.ObjectTypes.Plate) 
            {
                return Renga.ParameterIds.PlateProfileStyleId;                
            }
            else if (ObjectType == Renga.ObjectTypes.MechanicalEquipment)
            {
                return Renga.ParameterIds.AirEquipmentStyleId;
            }
            else if (ObjectType == Renga.ObjectTypes.Equipment)
            {
                return Renga.ParameterIds.MepEquipmentStyleId;
            }
            return Guid.Empty;
        }


        /// <summary>
        /// Reads the style-id parameter chosen by ObjectStyleParameterGUID and returns 0 when the
        /// parameter or its value is missing. An Int parameter holding 7 gives 7; the unboxing cast
        /// needs an int.
        /// </summary>
        public int GetObjectStyleID()
        {
            Renga.IParameterContainer parameters = ModelObject.GetParameters();
            if (parameters != null)
            {
                var parameter = parameters.Get(ObjectStyleParameterGUID());
                if (parameter != null)
                {
                    var val = GetParameterValue(parameter);
                    if (val != null)
                        return (int)val;                        
                    return 0;                                               
                }                    
            }
            return 0;
        }
       

        /// <summary>
        /// Returns the project collection whose ids match the style-id parameter for the object's
        /// type. Any unlisted type gives null, which GetObjectStyle treats as no style.
        /// </summary>
        public Renga.IEntityCollection GetObjectStyles(Renga.IProject project)
        {
            Guid ObjectType = ModelObject.ObjectType;

            if (ObjectType == Renga.ObjectTypes.AssemblyInstance)
            {
                return project.Assemblies;
            }
            else if (ObjectType == Renga.ObjectTypes.Column)
            {
                return project.ColumnStyles;
            }
            else if (ObjectType == Renga.ObjectTypes.Beam)
            {
                return project.BeamStyles;
            }
            else if (ObjectType == Renga.ObjectTypes.Element)
            {
                return project.ElementStyles;
            }
            else if (ObjectType == Renga.ObjectTypes.Plate)
            {
                return project.PlateStyles;
            }
            else if (ObjectType == Renga.ObjectTypes.Equipment)
            {
                return project.EquipmentStyles;
            }
            else if (ObjectType == Renga.ObjectTypes.MechanicalEquipment)
            {
                return project.MechanicalEquipmentStyles;
            }
            return null;
        }
        /// <summary>
        /// Checks that the object actually carries the style-id parameter before fetching the
        /// collection. Objects without it return null instead of looking up id 0.
        /// </summary>
        public Renga.IEntity GetObjectStyle(Renga.IProject project)
        {
            Renga.IParameterContainer parameters = ModelObject.GetParameters();
            if (parameters != null)
            {
                    if (parameters.Get(ObjectStyleParameterGUID()) != null)
                    {
                    Renga.IEntityCollection Styles = GetObjectStyles(project);

                    if (Styles!=null) 
                        return Styles.GetById(GetObjectStyleID());
                    return null;                       
                    }
            }
            return null;
        }

        /// <summary>
        /// Resolves the style the same way as GetObjectStyle, then looks up one property directly
        /// by string id instead of scanning names. It returns null when either step finds nothing.
        /// </summary>
        public object GetStylePropertyValueByIdS(string idS, Renga.IProject project)
        {
            Renga.IEntity Style = GetObjectStyle(project);
            if (Style != null)
            {
                var styleProperties = Style as Renga.IPropertyContainer;
                var styleProperty = styleProperties.GetS(idS);
                if (styleProperty != null)
                {
                    return GetPropertyValue(styleProperty);
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Matches styleName against each style parameter's definition text, ignoring case with an
        /// ordinal comparison. It returns the first matching parameter in id order, or null when
        /// there is no style or no match.
        /// </summary>
        public Renga.IParameter GetStyleParameterByName(string styleName, Renga.IProject project)
        {
            Renga.IEntity Style = GetObjectStyle(project);
            if (Style != null)
            {
                var styleParameters = Style as Renga.IParameterContainer;
                var styleParameterIDs = styleParameters.GetIds();
                for (int i = 0; i < styleParameterIDs.Count; i++)
                {
                    var styleParams = styleParameters.Get(styleParameterIDs.Get(i));
                    if (styleParams != null && string.Equals(styleParams.Definition.Text, styleName, StringComparison.OrdinalIgnoreCase))
                    {
                        return styleParams;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the nominal width in millimetres through GetQuantityValue. It returns 0.0 when
        /// the quantity is missing or is not a length, so that case can't be told apart from a real
        /// zero width.
        /// </summary>
        public double GetNominalWidth()
        {
            var nominalWidthQuantity = ModelObject.GetQuantities().Get(Renga.QuantityIds.NominalWidth);

            if (nominalWidthQuantity != null && nominalWidthQuantity.Type == Renga.QuantityType.QuantityType_Length)
            {
                var nominalWidthValue = GetQuantityValue(nominalWidthQuantity);
                if (nominalWidthValue != null)
                    return (double)nominalWidthValue;
                return 0.0;
            }
            return 0.0;
        }

        /// <summary>
        /// Works like GetStyleParameterByName but returns the boxed value from GetParameterValue
        /// instead of the parameter. It returns null when there is no style, no match, or a value
        /// type GetParameterValue does not handle.
        /// </summary>
        public object GetStyleParameterValueByName(string styleName, Renga.IProject project)
        {
        
            Renga.IEntity Style = GetObjectStyle(project);
            if (Style != null)
            {
                var styleParameters = Style as Renga.IParameterContainer;
                var styleParameterIDs = styleParameters.GetIds();
                for (int i = 0; i < styleParameterIDs.Count; i++)
                {
                    var styleParams = styleParameters.Get(styleParameterIDs.Get(i));
                    if (styleParams != null && string.Equals(styleParams.Definition.Text, styleName, StringComparison.OrdinalIgnoreCase))
                    {
                        return GetParameterValue(styleParams);
                    }
                }
                return null;
            }
            return null;
            

        }
    }
}
