namespace EvsaTra.Api
{
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
#pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
#pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
#pragma warning disable 612 // Disable "CS0612 '...' is obsolete"
#pragma warning disable 649 // Disable "CS0649 Field is never assigned to, and will always have its default value null"
#pragma warning disable 1573 // Disable "CS1573 Parameter '...' has no matching param tag in the XML comment for ...
#pragma warning disable 1591 // Disable "CS1591 Missing XML comment for publicly visible type or member ..."
#pragma warning disable 8073 // Disable "CS8073 The result of the expression is always 'false' since a value of type 'T' is never equal to 'null' of type 'T?'"

    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.16.0.0 (NJsonSchema v10.7.1.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum SportTypesEnum
    {
        [System.Runtime.Serialization.EnumMember(Value = "bicycle")]
        Bicycle = 0,

        [System.Runtime.Serialization.EnumMember(Value = "mountainbike")]
        Mountainbike = 1,

        [System.Runtime.Serialization.EnumMember(Value = "racingbicycle")]
        Racingbicycle = 2,

        [System.Runtime.Serialization.EnumMember(Value = "run")]
        Run = 3,

        [System.Runtime.Serialization.EnumMember(Value = "hike")]
        Hike = 4,

        [System.Runtime.Serialization.EnumMember(Value = "swim")]
        Swim = 5,

        [System.Runtime.Serialization.EnumMember(Value = "spinning")]
        Spinning = 6,

        [System.Runtime.Serialization.EnumMember(Value = "nordicwalking")]
        Nordicwalking = 7,

        [System.Runtime.Serialization.EnumMember(Value = "walking")]
        Walking = 8,

        [System.Runtime.Serialization.EnumMember(Value = "elliptical")]
        Elliptical = 9,

        [System.Runtime.Serialization.EnumMember(Value = "skating")]
        Skating = 10,

        [System.Runtime.Serialization.EnumMember(Value = "classicskiing")]
        Classicskiing = 11,

        [System.Runtime.Serialization.EnumMember(Value = "skialpin")]
        Skialpin = 12,

        [System.Runtime.Serialization.EnumMember(Value = "motorbike")]
        Motorbike = 13,

        [System.Runtime.Serialization.EnumMember(Value = "car")]
        Car = 14,

        [System.Runtime.Serialization.EnumMember(Value = "horseriding")]
        Horseriding = 15,

        [System.Runtime.Serialization.EnumMember(Value = "inlineskating")]
        Inlineskating = 16,

        [System.Runtime.Serialization.EnumMember(Value = "snowshoeing")]
        Snowshoeing = 17,

        [System.Runtime.Serialization.EnumMember(Value = "iceskating")]
        Iceskating = 18,

        [System.Runtime.Serialization.EnumMember(Value = "kickbike")]
        Kickbike = 19,

        [System.Runtime.Serialization.EnumMember(Value = "golf")]
        Golf = 20,

        [System.Runtime.Serialization.EnumMember(Value = "snowboard")]
        Snowboard = 21,

        [System.Runtime.Serialization.EnumMember(Value = "other")]
        Other = 22,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.16.0.0 (NJsonSchema v10.7.1.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum TestGoalType 
    {
        [System.Runtime.Serialization.EnumMember(Value = "Rating")]
        Rating = 0,

        [System.Runtime.Serialization.EnumMember(Value = "Bool")]
        Bool = 1,

        [System.Runtime.Serialization.EnumMember(Value = "Number")]
        Number = 2,

        [System.Runtime.Serialization.EnumMember(Value = "FreeText")]
        FreeText = 3,
    }

}

#pragma warning restore 1591
#pragma warning restore 612
#pragma warning restore 114
#pragma warning restore 108
#pragma warning restore 3016
#pragma warning restore 8603
