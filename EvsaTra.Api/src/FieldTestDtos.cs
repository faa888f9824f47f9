/*
 * Data-transfer classes for field tests: a FieldTestDto owns ComponentTestDto entries, and each
 * entry gathers attribute values, goal results, pros and cons, media and comments. Catalog types,
 * ComponentTypeDto with its ComponentAttributeDto and TestGoalDto lists, describe what can be
 * recorded, and the per-test entries refer to them by Guid. Most entities have a full read shape
 * plus Create and Update shapes. The Create shapes leave out the server-assigned Id and UserId,
 * and the Update shapes carry the Id together with only the editable fields.
 */
using System;
using System.Collections.Generic;

namespace EvsaTra.Api
{
    /// <summary>
    /// Used by ProConDto and its Create and Update forms; Pro has the underlying value 0 and Con 1,
    /// so an unset Type reads as Pro.
    /// </summary>
    public enum ProConType
    {
        Pro,
        Con
    }

    /// <summary>
    /// Tells which kind of value an attribute holds, and so what shape AttributeValueDto.Value
    /// takes; Invalid is the 0 default, so an attribute whose Type is absent from the JSON reads as
    /// Invalid.
    /// </summary>
    public enum ComponentAttributeType
    {
        Invalid,
        String,
        Integer,
        Type_Float,
        Rating,
        FreeText,
        Options,
        Boolean,
        Date,
        ItemPicker,
        RichText
    }

    /// <summary>
    /// ShortId is a second key next to the Guid Id, used by GetFieldTestByShortIdAsync;
    /// ComponentTests nests the full per-component data inside the test.
    /// </summary>
    public class FieldTestDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string UserId { get; set; }
        public string EquipmentId { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public int? ModelYear { get; set; }
        public DateTimeOffset? Start { get; set; }
        public bool IsEbike { get; set; }
        public bool IsShared { get; set; }
        public string ShortId { get; set; }
        public ICollection<ComponentTestDto> ComponentTests { get; set; }
    }

    /// <summary>
    /// ModelYear is a non-nullable int here although FieldTestDto allows null, so an omitted year
    /// arrives as 0.
    /// </summary>
    public class FieldTestCreateDto
    {
        public string Name { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public int ModelYear { get; set; }
        public DateTimeOffset? Start { get; set; }
        public bool IsEbike { get; set; }
    }

    /// <summary>
    /// Only Name can be changed through this shape; the test is picked by Id.
    /// </summary>
    public class FieldTestUpdateDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    public class FieldTestMediaDto
    {
        public Guid Id { get; set; }
        public string UserId { get; set; }
        public string RelUrl { get; set; }
        public string Scope { get; set; }
    }

    /// <summary>
    /// Attributes and TestGoals list the attributes and goals defined for this component type;
    /// IsVirtual and IsDeleted are plain flags.
    /// </summary>
    public class ComponentTypeDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool IsVirtual { get; set; }
        public bool IsDeleted { get; set; }
        public ICollection<ComponentAttributeDto> Attributes { get; set; }
        public ICollection<TestGoalDto> TestGoals { get; set; }
    }

    /// <summary>
    /// Type decides how values for this attribute are shaped; PossibleValues is a list of strings
    /// kept alongside it.
    /// </summary>
    public class ComponentAttributeDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string Unit { get; set; }
        public ComponentAttributeType Type { get; set; }
        public bool IsDeleted { get; set; }
        public ICollection<string> PossibleValues { get; set; }
    }

    public class TestGoalDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public TestGoalType Type { get; set; }
        public bool IsDeleted { get; set; }
    }

    /// <summary>
    /// Technical and Customization both hold AttributeValueDto items; the create shape tells them
    /// apart only through its IsCustomization flag.
    /// </summary>
    public class ComponentTestDto
    {
        public Guid Id { get; set; }
        public Guid FieldTestId { get; set; }
        public Guid ComponentTypeId { get; set; }
        public string UserId { get; set; }
        public bool IsDefault { get; set; }
        public DateTimeOffset? Indate { get; set; }
        public ICollection<AttributeValueDto> Technical { get; set; }
        public ICollection<AttributeValueDto> Customization { get; set; }
        public ICollection<TestGoalResultDto> Goals { get; set; }
        public ICollection<ProConDto> Pros { get; set; }
        public ICollection<ProConDto> Cons { get; set; }
        public ICollection<FieldTestMediaDto> Media { get; set; }
        public ICollection<ComponentTestCommentDto> Comments { get; set; }
    }

    /// <summary>
    /// Names the parent FieldTestId and the ComponentTypeId; ModelYear is a non-nullable int, so it
    /// is sent as 0 if left unset.
    /// </summary>
    public class ComponentTestCreateDto
    {
        public Guid FieldTestId { get; set; }
        public Guid ComponentTypeId { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public int ModelYear { get; set; }
    }

    /// <summary>
    /// Only IsDefault can be changed, for the component test chosen by Id.
    /// </summary>
    public class ComponentTestUpdateDto
    {
        public Guid Id { get; set; }
        public bool IsDefault { get; set; }
    }

    public class ComponentTestCommentDto
    {
        public Guid Id { get; set; }
        public Guid TestId { get; set; }
        public Guid ComponentTestId { get; set; }
        public string UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Text { get; set; }
        public DateTimeOffset? Indate { get; set; }
    }

    /// <summary>
    /// Carries both TestId and ComponentTestId, which ties a comment to one field test and one of
    /// its component tests; author and date are not part of this create shape.
    /// </summary>
    public class ComponentTestCommentCreateDto
    {
        public Guid TestId { get; set; }
        public Guid ComponentTestId { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// Value is typed object, so its JSON shape follows the attribute's ComponentAttributeType;
    /// after deserialization with Newtonsoft it is a primitive or a token object, not a typed
    /// value, and readers must convert it themselves.
    /// </summary>
    public class AttributeValueDto
    {
        public Guid Id { get; set; }
        public Guid Key { get; set; }
        public object Value { get; set; }
        public DateTimeOffset? ChangeDate { get; set; }
        public string UserId { get; set; }
    }

    /// <summary>
    /// IsCustomization chooses between the Customization and Technical lists that ComponentTestDto
    /// keeps for attribute values.
    /// </summary>
    public class AttributeValueCreateDto
    {
        public Guid TestId { get; set; }
        public Guid ComponentTestId { get; set; }
        public Guid Key { get; set; }
        public object Value { get; set; }
        public bool IsCustomization { get; set; }
    }

    public class AttributeValueUpdateDto
    {
        public Guid Id { get; set; }
        public object Value { get; set; }
    }

    public class ProConDto
    {
        public Guid Id { get; set; }
        public Guid ComponentTestId { get; set; }
        public string UserId { get; set; }
        public ProConType Type { get; set; }
        public string Header { get; set; }
        public string Text { get; set; }
    }

    public class ProConCreateDto
    {
        public Guid ComponentTestId { get; set; }
        public ProConType Type { get; set; }
        public string Header { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// All three editable fields travel together; a Type left unset goes out as Pro, its 0 value.
    /// </summary>
    public class ProConUpdateDto
    {
        public Guid Id { get; set; }
        public ProConType Type { get; set; }
        public string Header { get; set; }
        public string Text { get; set; }
    }

    public class TestGoalResultDto
    {
        public Guid Id { get; set; }
        public Guid ComponentTestId { get; set; }
        public Guid TestGoalId { get; set; }
        public string UserId { get; set; }
        public object Value { get; set; }
        public string Note { get; set; }
        public DateTimeOffset? Indate { get; set; }
    }

    /// <summary>
    /// Value is typed object, as in TestGoalResultDto, so the caller decides its JSON shape; Note
    /// is free text.
    /// </summary>
    public class TestGoalResultCreateDto
    {
        public Guid ComponentTestId { get; set; }
        public Guid TestId { get; set; }
        public object Value { get; set; }
        public string Note { get; set; }
    }

    public class TestGoalResultUpdateDto
    {
        public Guid Id { get; set; }
        public object Value { get; set; }
        public string Note { get; set; }
    }
}
