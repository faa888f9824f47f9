namespace EvsaTra.Api
{
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.16.0.0 (NJsonSchema v10.7.1.0 (Newtonsoft.Json v11.0.0.0))")]
    public class ActivityDto
    {
    
        [Newtonsoft.Json.JsonPropertyAttribute("acid", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Acid { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("equipmentId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EquipmentId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("importDevice", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ImportDevice { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("condition", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Condition { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("comment", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Comment { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("startDate", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset StartDate { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("endDate", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset EndDate { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("indoor", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Indoor { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("activityType", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int ActivityType { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("sportType", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SportTypesEnum SportType { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("isPublic", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsPublic { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("duration", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Duration { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("ascElevation", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? AscElevation { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("dscElevation", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? DscElevation { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("ts", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Ts { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("maxTemperature", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? MaxTemperature { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("offsettimetotal", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Offsettimetotal { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("avgspeed", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Avgspeed { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("avgspeedtotal", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Avgspeedtotal { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("maxspeed", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Maxspeed { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("powertoweight", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Powertoweight { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("powertoweight_estimated", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Powertoweight_estimated { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("avgcadence", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Avgcadence { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("maxcadence", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Maxcadence { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("sumcadence", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Sumcadence { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distpercadence", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Distpercadence { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("cadenceinmotion", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Cadenceinmotion { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("avgsteps", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Avgsteps { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("maxsteps", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Maxsteps { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("sumsteps", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Sumsteps { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distperstep", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Distperstep { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("avgheartrate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Avgheartrate { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("maxheartrate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Maxheartrate { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distance", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Distance { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("timetotal", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Timetotal { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("timeinmotion", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Timeinmotion { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("timepause", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Timepause { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("offsetdistance", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Offsetdistance { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("offsettimeinmotion", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Offsettimeinmotion { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("offsettimeinpause", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Offsettimeinpause { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("ascelevation", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Ascelevation { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("dscelevation", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Dscelevation { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("maxelevation", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Maxelevation { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("minelevation", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Minelevation { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("gradient", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Gradient { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("if", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? If { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("iF_estimated", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? IF_estimated { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("avgpower", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Avgpower { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("normalizedpower", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Normalizedpower { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("maxpower", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Maxpower { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("maxpower_20min", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Maxpower_20min { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("maxpower_estimated", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Maxpower_estimated { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("maxpower_20min_estimated", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Maxpower_20min_estimated { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("powerinmotion", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Powerinmotion { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("power_estimated", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Power_estimated { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("normalizedpower_estimated", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Normalizedpower_estimated { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("powerinmotion_estimated", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Powerinmotion_estimated { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("tss", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Tss { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("tsS_estimated", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? TsS_estimated { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("kcal", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Kcal { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("kcal_estimated", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Kcal_estimated { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("avgtemperature", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Avgtemperature { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("maxtemperature", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Maxtemperature { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("mintemperature", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Mintemperature { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("powermeterexists", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Powermeterexists { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("temp", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Temp { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("temp_min", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Temp_min { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("temp_max", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Temp_max { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("windspeed", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Windspeed { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("winddeg", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Winddeg { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("hasGps", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool HasGps { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("points", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ActivityWayPointDto> Points { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("userId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserId { get; set; }
    
}

}

namespace EvsaTra.Api
{
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.16.0.0 (NJsonSchema v10.7.1.0 (Newtonsoft.Json v11.0.0.0))")]
    public class ActivityInfo
    {
    
        [Newtonsoft.Json.JsonPropertyAttribute("Fk_EqId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Fk_EqId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("sportType", Required=Newtonsoft.Json.Required.Always)]
        public int SportType { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("comment", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Comment { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("intensity", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Intensity { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("conditionValue", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int ConditionValue { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("importDevice", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ImportDevice { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("indoor", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Indoor { get; set; }
}

}
