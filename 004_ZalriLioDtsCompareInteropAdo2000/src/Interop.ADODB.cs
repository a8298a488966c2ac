/*
 * Declares managed views of the COM interfaces and enumerations for ADO fields, so .NET code can
 * read and change a recordset's columns through COM interop. Every interface is ComImport, so its
 * members have no managed body: the runtime forwards each call to the COM object through the
 * vtable slot given by declaration order. Field15 and Field20 both derive from _ADO, and Field
 * extends Field20 by one property. Fields is the collection that hands out Field instances by a
 * VARIANT index and enumerates them. The enums supply the codes these members take and return.
 */
namespace ZalriLio.DtsCompare.Interop.Ado2000 {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Field form whose metadata is read-only: Attributes, DefinedSize, Type, Precision and
    /// NumericScale have getters only, and only Value takes a setter. Its DispIds match Field20's,
    /// so late-bound calls by id reach the same members on either interface. Vtable slots still
    /// differ, because each setter Field20 adds takes a slot of its own. TypeLibType 4304 is 4288
    /// plus 16, the TypeLibTypeFlags.FHidden bit, which Field lacks.
    /// </summary>
    [System.Reflection.DefaultMemberAttribute("Value")]
    [TypeLibType(4304)]
    [Guid("00000505-0000-0010-8000-00AA006D2EA4")]
    [ComImport()]
    public interface Field15 : _ADO {
        /// <summary>
        /// Properties is marshaled back as a COM interface pointer, and DispId 500 is the same on
        /// all three field interfaces.
        /// </summary>
        [DispId(500)]
        Properties Properties {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(500)]
            get;
        }
        
        /// <summary>
        /// The managed type is int; ComAliasName only records the ADO_LONGPTR alias and does not
        /// change marshaling, so the size arrives as a 32-bit value.
        /// </summary>
        [DispId(1109)]
        [ComAliasName("ZalriLio.DtsCompare.Interop.Ado2000.ADO_LONGPTR")]
        int ActualSize {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: ComAliasName("ZalriLio.DtsCompare.Interop.Ado2000.ADO_LONGPTR")]
            [DispId(1109)]
            get;
        }
        
        /// <summary>
        /// Attributes is read-only here; the bits it returns can be tested against
        /// FieldAttributeEnum after a cast.
        /// </summary>
        [DispId(1114)]
        int Attributes {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1114)]
            get;
        }
        
        [DispId(1103)]
        [ComAliasName("ZalriLio.DtsCompare.Interop.Ado2000.ADO_LONGPTR")]
        int DefinedSize {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: ComAliasName("ZalriLio.DtsCompare.Interop.Ado2000.ADO_LONGPTR")]
            [DispId(1103)]
            get;
        }
        
        /// <summary>
        /// Name comes back as a BSTR, which the marshaler turns into a managed string and frees.
        /// </summary>
        [DispId(1100)]
        string Name {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1100)]
            get;
        }
        
        /// <summary>
        /// Type has no setter on Field15, while Field20 and Field also let it be assigned.
        /// </summary>
        [DispId(1102)]
        DataTypeEnum Type {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1102)]
            get;
        }
        
        /// <summary>
        /// DispId 0 makes Value the COM default member, matching DefaultMemberAttribute("Value")
        /// above. Both accessors marshal as UnmanagedType.Struct, a VARIANT, so a boxed primitive,
        /// a string or DBNull (sent as a null VARIANT) can be assigned.
        /// </summary>
        [DispId(0)]
        object Value {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(0)]
            get;
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(0)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// Precision and NumericScale are single bytes, so they range from 0 to 255.
        /// </summary>
        [DispId(1112)]
        byte Precision {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1112)]
            get;
        }
        
        [DispId(1113)]
        byte NumericScale {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1113)]
            get;
        }
        
        /// <summary>
        /// Data goes in as a VARIANT and nothing comes back; a failure HRESULT from the COM object
        /// surfaces as an exception thrown by the call.
        /// </summary>
        [DispId(1107)]
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void AppendChunk([MarshalAs(UnmanagedType.Struct), In()] object Data);
        
        /// <summary>
        /// Length is sent as a 4-byte signed int (I4), and the returned VARIANT arrives boxed as
        /// object, so the caller must cast it to the type it expects.
        /// </summary>
        [DispId(1108)]
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetChunk([MarshalAs(UnmanagedType.I4), In()] int Length);
        
        /// <summary>
        /// OriginalValue and UnderlyingValue are getter-only VARIANTs, so assigning to them does
        /// not compile.
        /// </summary>
        [DispId(1104)]
        object OriginalValue {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(1104)]
            get;
        }
        
        [DispId(1105)]
        object UnderlyingValue {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(1105)]
            get;
        }
    }
    
    /// <summary>
    /// Extends Field20 yet redeclares each of its members in the same order, because the vtable of
    /// a COM import interface is built only from the members declared on it. Status is the one
    /// member added after them. Reordering, removing or inserting any member before Status shifts
    /// the slots and sends calls to the wrong COM method.
    /// </summary>
    [System.Reflection.DefaultMemberAttribute("Value")]
    [TypeLibType(4288)]
    [Guid("00000569-0000-0010-8000-00AA006D2EA4")]
    [ComImport()]
    public interface Field : Field20 {
        [DispId(500)]
        Properties Properties {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(500)]
            get;
        }
        
        [DispId(1109)]
        [ComAliasName("ZalriLio.DtsCompare.Interop.Ado2000.ADO_LONGPTR")]
        int ActualSize {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: ComAliasName("ZalriLio.DtsCompare.Interop.Ado2000.ADO_LONGPTR")]
            [DispId(1109)]
            get;
        }
        
        [DispId(1114)]
        int Attributes {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1114)]
            get;
            // Unlike Field15, Attributes, DefinedSize, Type, Precision and NumericScale have
            // setters here. Each setter is declared right after its getter, so each such property
            // uses two consecutive slots.
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1114)]
            set;
        }
        
        [DispId(1103)]
        [ComAliasName("ZalriLio.DtsCompare.Interop.Ado2000.ADO_LONGPTR")]
        int DefinedSize {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: ComAliasName("ZalriLio.DtsCompare.Interop.Ado2000.ADO_LONGPTR")]
            [DispId(1103)]
            get;
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1103)]
            [param: ComAliasName("ZalriLio.DtsCompare.Interop.Ado2000.ADO_LONGPTR")]
            set;
        }
        
        [DispId(1100)]
        string Name {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1100)]
            get;
        }
        
        [DispId(1102)]
        DataTypeEnum Type {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1102)]
            get;
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1102)]
            set;
        }
        
        /// <summary>
        /// Value keeps DispId 0 and VARIANT marshaling, the same as Field15 and Field20, so
        /// default-member access behaves alike on all three.
        /// </summary>
        [DispId(0)]
        object Value {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(0)]
            get;
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(0)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        [DispId(1112)]
        byte Precision {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1112)]
            get;
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1112)]
            set;
        }
        
        [DispId(1113)]
        byte NumericScale {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1113)]
            get;
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1113)]
            set;
        }
        
        [DispId(1107)]
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void AppendChunk([MarshalAs(UnmanagedType.Struct), In()] object Data);
        
        [DispId(1108)]
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetChunk([MarshalAs(UnmanagedType.I4), In()] int Length);
        
        [DispId(1104)]
        object OriginalValue {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(1104)]
            get;
        }
        
        [DispId(1105)]
        object UnderlyingValue {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(1105)]
            get;
        }
        
        /// <summary>
        /// DataFormat is passed as a raw IUnknown pointer in both directions. The getter returns a
        /// runtime callable wrapper for whatever object is held, and the setter accepts any object
        /// exposing IUnknown.
        /// </summary>
        [DispId(1115)]
        object DataFormat {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [DispId(1115)]
            get;
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1115)]
            [param: MarshalAs(UnmanagedType.IUnknown)]
            set;
        }
        
        /// <summary>
        /// Status is read-only and typed int, not FieldStatusEnum, so cast before comparing:
        /// (FieldStatusEnum)field.Status == FieldStatusEnum.adFieldIsNull checks for 3.
        /// </summary>
        [DispId(1116)]
        int Status {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1116)]
            get;
        }
    }
    
    /// <summary>
    /// Holds the same members as Field, with the same DispIds, minus the trailing Status, and
    /// derives from _ADO directly. A cast of a COM object to this interface queries for the Guid
    /// below, so changing it makes the cast fail.
    /// </summary>
    [ComImport()]
    [Guid("0000054C-0000-0010-8000-00AA006D2EA4")]
    [TypeLibType(4304)]
    [System.Reflection.DefaultMemberAttribute("Value")]
    public interface Field20 : _ADO {
        [DispId(500)]
        Properties Properties {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(500)]
            get;
        }
        
        [DispId(1109)]
        [ComAliasName("ZalriLio.DtsCompare.Interop.Ado2000.ADO_LONGPTR")]
        int ActualSize {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: ComAliasName("ZalriLio.DtsCompare.Interop.Ado2000.ADO_LONGPTR")]
            [DispId(1109)]
            get;
        }
        
        [DispId(1114)]
        int Attributes {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1114)]
            get;
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1114)]
            set;
        }
        
        [DispId(1103)]
        [ComAliasName("ZalriLio.DtsCompare.Interop.Ado2000.ADO_LONGPTR")]
        int DefinedSize {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: ComAliasName("ZalriLio.DtsCompare.Interop.Ado2000.ADO_LONGPTR")]
            [DispId(1103)]
            get;
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1103)]
            [param: ComAliasName("ZalriLio.DtsCompare.Interop.Ado2000.ADO_LONGPTR")]
            set;
        }
        
        [DispId(1100)]
        string Name {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1100)]
            get;
        }
        
        [DispId(1102)]
        DataTypeEnum Type {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1102)]
            get;
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1102)]
            set;
        }
        
        [DispId(0)]
        object Value {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(0)]
            get;
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(0)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        [DispId(1112)]
        byte Precision {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1112)]
            get;
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1112)]
            set;
        }
        
        [DispId(1113)]
        byte NumericScale {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1113)]
            get;
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1113)]
            set;
        }
        
        [DispId(1107)]
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void AppendChunk([MarshalAs(UnmanagedType.Struct), In()] object Data);
        
        [DispId(1108)]
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetChunk([MarshalAs(UnmanagedType.I4), In()] int Length);
        
        [DispId(1104)]
        object OriginalValue {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(1104)]
            get;
        }
        
        [DispId(1105)]
        object UnderlyingValue {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(1105)]
            get;
        }
        
        /// <summary>
        /// DataFormat is the last slot here; Field declares Status after it.
        /// </summary>
        [DispId(1115)]
        object DataFormat {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [DispId(1115)]
            get;
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1115)]
            [param: MarshalAs(UnmanagedType.IUnknown)]
            set;
        }
    }
    
    /// <summary>
    /// Collection of Field objects. The members run Count, the enumerator, Refresh, the indexer,
    /// _Append and Delete, then Append, Update, Resync and CancelUpdate, and that written order is
    /// the vtable order the calls depend on.
    /// </summary>
    [TypeLibType(4288)]
    [Guid("00000564-0000-0010-8000-00AA006D2EA4")]
    [ComImport()]
    public interface Fields : Fields20 {
        [DispId(1)]
        int Count {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1)]
            get;
        }

        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM, and TypeLibFunc(1) is FRestricted. The custom
        /// marshaler wraps the returned IEnumVARIANT as a System.Collections.IEnumerator, which
        /// lets foreach walk the fields. 'new' hides an inherited GetEnumerator of the same
        /// signature.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [TypeLibFunc(1)]
        new System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Refresh takes no arguments; any error it reports comes back as an exception instead of a
        /// return code.
        /// </summary>
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [DispId(2)]
        void Refresh();
        
        /// <summary>
        /// Index travels as a VARIANT, so fields["Qty"] by name and fields[0] by position both
        /// reach the same getter. The result is a Field interface pointer.
        /// </summary>
        [DispId(0)]
        Field this[[MarshalAs(UnmanagedType.Struct), In()] object Index] {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0)]
            get;
        }

        /// <summary>
        /// TypeLibFunc(64) marks _Append as FHidden. Its four parameters match the first four of
        /// Append: DefinedSize defaults to 0 and Attrib to adFldUnspecified when omitted.
        /// </summary>
        [TypeLibFunc(64)]
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [DispId(1610874880)]
        void _Append([MarshalAs(UnmanagedType.BStr), In()] string Name, [In()] DataTypeEnum Type, [Optional(), DefaultParameterValue(0), In(), ComAliasName("ZalriLio.DtsCompare.Interop.Ado2000.ADO_LONGPTR")] int DefinedSize, [Optional(), DefaultParameterValue(FieldAttributeEnum.adFldUnspecified), In()] FieldAttributeEnum Attrib);
        
        /// <summary>
        /// Index is a VARIANT here too, so a field can be deleted by name or by position.
        /// </summary>
        [DispId(4)]
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void Delete([MarshalAs(UnmanagedType.Struct), In()] object Index);
        
        /// <summary>
        /// Takes the same leading parameters as _Append plus FieldValue, an optional VARIANT with
        /// no declared default. C# fills the omitted arguments from DefaultParameterValue, so
        /// Append("Qty", type) sends DefinedSize 0 and Attrib -1.
        /// </summary>
        [DispId(3)]
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void Append([MarshalAs(UnmanagedType.BStr), In()] string Name, [In()] DataTypeEnum Type, [Optional(), DefaultParameterValue(0), In(), ComAliasName("ZalriLio.DtsCompare.Interop.Ado2000.ADO_LONGPTR")] int DefinedSize, [Optional(), DefaultParameterValue(FieldAttributeEnum.adFldUnspecified), In()] FieldAttributeEnum Attrib, [MarshalAs(UnmanagedType.Struct), Optional(), In()] object FieldValue);
        
        /// <summary>
        /// Update takes no arguments and returns nothing, so its outcome shows only through an
        /// exception or the field values read afterwards.
        /// </summary>
        [DispId(5)]
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void Update();
        
        /// <summary>
        /// Called with no argument, Resync sends ResyncEnum.adResyncAllValues.
        /// </summary>
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [DispId(6)]
        void Resync([In()] ResyncEnum ResyncValues = ResyncEnum.adResyncAllValues);
        
        /// <summary>
        /// CancelUpdate takes no arguments; like every method here, it reports failure as an
        /// exception.
        /// </summary>
        [DispId(7)]
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void CancelUpdate();
    }
    
    /// <summary>
    /// Two negative constants, -1 and -2; being negative, neither can equal a non-negative field
    /// position.
    /// </summary>
    public enum FieldEnum {
        adDefaultStream = -1,
        
        adRecordURL = -2,
    }
    
    /// <summary>
    /// Apart from adFldUnspecified, every member is a distinct power of two, so attributes combine
    /// with | and are tested with &amp;. For example, adFldUpdatable | adFldIsNullable is 4 | 32 =
    /// 36, and 36 &amp; 32 != 0 shows nullability. The enum has no [Flags] attribute, so ToString
    /// on 36 prints the number.
    /// </summary>
    [Guid("00000525-0000-0010-8000-00AA006D2EA4")]
    public enum FieldAttributeEnum {
        /// <summary>
        /// -1 has every bit set, so x &amp; adFldUnspecified equals x and cannot work as a flag
        /// test; here it serves as the default Attrib of Append and _Append. TypeLibVar(64) is
        /// FHidden.
        /// </summary>
        [TypeLibVar(64)]
        adFldUnspecified = -1,

        /// <summary>
        /// No member uses 1, 1024 or 2048, so a value with those bits set casts to an unnamed enum
        /// value.
        /// </summary>
        adFldMayDefer = 2,

        adFldUpdatable = 4,

        adFldUnknownUpdatable = 8,

        adFldFixed = 16,

        adFldIsNullable = 32,

        adFldMayBeNull = 64,

        adFldLong = 128,

        adFldRowID = 256,

        adFldRowVersion = 512,

        /// <summary>
        /// From 4096 up the values keep doubling, through 262144 (bit 18).
        /// </summary>
        adFldCacheDeferred = 4096,
        adFldIsChapter = 8192,
        adFldNegativeScale = 16384,
        adFldKeyColumn = 32768,
        adFldIsRowURL = 65536,
        adFldIsDefaultStream = 131072,
        adFldIsCollection = 262144,
    }
    
    /// <summary>
    /// Two ranges. From 0 through 26 the members are sequential codes (1 and 14 unused) whose bits
    /// overlap, so they cannot be combined: 2 | 4 = 6, which reads as adFieldDataOverflow. The
    /// pending members are single bits 16 through 20.
    /// </summary>
    [Guid("0000057E-0000-0010-8000-00AA006D2EA4")]
    public enum FieldStatusEnum {
        /// <summary>
        /// 0 is the only value that means no problem, so a plain != 0 check on Status catches every
        /// other code listed here.
        /// </summary>
        adFieldOK = 0,
        adFieldCantConvertValue = 2,
        adFieldIsNull = 3,
        adFieldTruncated = 4,
        adFieldSignMismatch = 5,
        adFieldDataOverflow = 6,
        adFieldCantCreate = 7,
        adFieldUnavailable = 8,
        adFieldPermissionDenied = 9,
        adFieldIntegrityViolation = 10,
        adFieldSchemaViolation = 11,
        adFieldBadStatus = 12,
        adFieldDefault = 13,
        adFieldIgnore = 15,
        adFieldDoesNotExist = 16,
        adFieldInvalidURL = 17,
        adFieldResourceLocked = 18,
        adFieldResourceExists = 19,
        adFieldCannotComplete = 20,
        adFieldVolumeNotFound = 21,
        adFieldOutOfSpace = 22,
        adFieldCannotDeleteSource = 23,
        adFieldReadOnly = 24,
        adFieldResourceOutOfScope = 25,
        adFieldAlreadyExists = 26,
        /// <summary>
        /// 65536 is larger than every code in the sequential range, so no pending bit shares a
        /// value with those codes.
        /// </summary>
        adFieldPendingInsert = 65536,
        adFieldPendingDelete = 131072,
        adFieldPendingChange = 262144,
        adFieldPendingUnknown = 524288,
        adFieldPendingUnknownDelete = 1048576,
    }
}
