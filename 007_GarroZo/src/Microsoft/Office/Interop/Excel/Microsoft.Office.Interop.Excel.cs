/*
 * Declares a small set of Excel automation interfaces and enums as embedded interop types, each
 * matched to the Excel type-library type with the same Guid, or the same scope and name.
 * Workbooks.Add returns a workbook, and its Worksheets indexer yields a sheet as a plain IDispatch
 * object. A sheet's Cells property or Range indexer gives a Range, whose default indexer reaches
 * single cells and whose HorizontalAlignment sets alignment. _Worksheet.SaveAs and _Workbook.Close
 * complete the workbook's use.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceIsIDispatch sends every call through IDispatch by DispId, so each DispId here must
    /// equal Excel's number for that member.
    /// </summary>
    [ComImport, Guid("00020846-0000-0000-C000-000000000046"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Range
    {
        /// <summary>
        /// DispId 0 makes this the default member, so range[row, col] reads or writes one cell;
        /// both indices are optional VARIANTs.
        /// </summary>
        [IndexerName("_Default")]
        object this[[In, Optional, MarshalAs(UnmanagedType.Struct)] object RowIndex, [In, MarshalAs(UnmanagedType.Struct), Optional] object ColumnIndex]
        { [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] [param: In, Optional, MarshalAs(UnmanagedType.Struct)] set; }

        [DispId(0xc5)]
        Microsoft.Office.Interop.Excel.Range get_Range([In, MarshalAs(UnmanagedType.Struct)] object Cell1, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Cell2);

        /// <summary>
        /// Typed as object; an XlHAlign value such as xlHAlignCenter (-4108) is what gets assigned
        /// here.
        /// </summary>
        object HorizontalAlignment { [DispId(0x88)] [return: MarshalAs(UnmanagedType.Struct)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [DispId(0x88)] set; }
    }

    [ComImport, TypeIdentifier, Guid("000208D7-0000-0000-C000-000000000046")]
    public interface Sheets : IEnumerable
    {
        /// <summary>
        /// Returns a raw IDispatch object, so it must be cast to _Worksheet before Cells, the Range
        /// indexer or SaveAs can be used.
        /// </summary>
        [IndexerName("_Default")]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    [ComImport, Guid("000208DB-0000-0000-C000-000000000046"), TypeIdentifier, DefaultMember("_Default")]
    public interface Workbooks : IEnumerable
    {
        /// <summary>
        /// LCIDConversion(1) inserts the locale ID as unmanaged argument 1, after Template;
        /// Template may be omitted or given an XlWBATemplate value such as xlWBATWorksheet (-4167).
        /// </summary>
        [DispId(0xb5), LCIDConversion(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Microsoft.Office.Interop.Excel.Workbook Add([In, Optional, MarshalAs(UnmanagedType.Struct)] object Template);
    }

    /// <summary>
    /// Values must match Excel's constants exactly; several are negative, e.g. xlHAlignLeft is
    /// -4131, so they cannot be treated as a 0-based range.
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlHAlign")]
    public enum XlHAlign
    {
        xlHAlignCenter = -4108,
        xlHAlignCenterAcrossSelection = 7,
        xlHAlignDistributed = -4117,
        xlHAlignFill = 5,
        xlHAlignGeneral = 1,
        xlHAlignJustify = -4130,
        xlHAlignLeft = -4131,
        xlHAlignRight = -4152
    }

    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlWBATemplate")]
    public enum XlWBATemplate
    {
        xlWBATChart = -4109,
        xlWBATExcel4IntlMacroSheet = 4,
        xlWBATExcel4MacroSheet = 3,
        xlWBATWorksheet = -4167
    }

    [ComImport, TypeIdentifier, Guid("000208DA-0000-0000-C000-000000000046")]
    public interface _Workbook
    {
        /// <summary>
        /// LCIDConversion(3) places the locale ID after all three optional arguments.
        /// </summary>
        [DispId(0x115), LCIDConversion(3)]
        void Close([MarshalAs(UnmanagedType.Struct), Optional, In] object SaveChanges, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Filename, [Optional, In, MarshalAs(UnmanagedType.Struct)] object RouteWorkbook);

        Microsoft.Office.Interop.Excel.Sheets Worksheets { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x1ec)] get; }
    }

    [ComImport, TypeIdentifier, Guid("000208D8-0000-0000-C000-000000000046")]
    public interface _Worksheet
    {
        /// <summary>
        /// Only Filename is required; the nine other parameters are optional VARIANTs.
        /// </summary>
        [DispId(0x785)]
        void SaveAs([MarshalAs(UnmanagedType.BStr), In] string Filename, [Optional, In, MarshalAs(UnmanagedType.Struct)] object FileFormat, [In, MarshalAs(UnmanagedType.Struct), Optional] object Password, [MarshalAs(UnmanagedType.Struct), Optional, In] object WriteResPassword, [MarshalAs(UnmanagedType.Struct), In, Optional] object ReadOnlyRecommended, [In, Optional, MarshalAs(UnmanagedType.Struct)] object CreateBackup, [MarshalAs(UnmanagedType.Struct), Optional, In] object AddToMru, [Optional, MarshalAs(UnmanagedType.Struct), In] object TextCodepage, [In, Optional, MarshalAs(UnmanagedType.Struct)] object TextVisualLayout, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Local);

        Microsoft.Office.Interop.Excel.Range Cells { [DispId(0xee)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Indexer named Range with the same DispId 0xc5 as Range.get_Range, so sheet["A1", "B2"]
        /// selects a block by its corner cells.
        /// </summary>
        [IndexerName("Range")]
        Microsoft.Office.Interop.Excel.Range this[[MarshalAs(UnmanagedType.Struct), In] object Cell1, [Optional, MarshalAs(UnmanagedType.Struct), In] object Cell2] { [DispId(0xc5)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
