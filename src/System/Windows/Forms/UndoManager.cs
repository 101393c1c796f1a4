/*
 * Reaches the undo manager that the browser document exposes through COM, and offers undo, redo,
 * their descriptions, enabling, and discarding of entries on top of it. The constructor asks the
 * DOM document's IServiceProvider for IOleUndoManager once and keeps the result in _manager, which
 * every other member uses. Undo, redo and the discard methods read the stacks through the
 * enumerators from EnumUndoable and EnumRedoable. They fetch one unit at a time and treat the
 * first unit as the newest.
 */
using System.Runtime.InteropServices;

namespace System.Windows.Forms
{
  internal class UndoManager
  {
    /// <summary>
    /// The nested interfaces are IUnknown-based COM declarations bound by slot, so the order of
    /// their members fixes which native method each call reaches and must match the native layout.
    /// </summary>
    [Guid("D001F200-EF97-11CE-9BC9-00AA00608E01"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    internal interface IOleUndoManager
    {
      void Open([MarshalAs(UnmanagedType.Interface), In] IOleParentUndoUnit parentUndo);
      void Close([MarshalAs(UnmanagedType.Interface), In] IOleParentUndoUnit parentUndo, [MarshalAs(UnmanagedType.Bool), In] bool fCommit);
      void Add([MarshalAs(UnmanagedType.Interface), In] IOleUndoUnit undoUnit);
      [return: MarshalAs(UnmanagedType.I8)]
      long GetOpenParentState();
      void DiscardFrom([MarshalAs(UnmanagedType.Interface), In] IOleUndoUnit undoUnit);
      void UndoTo([MarshalAs(UnmanagedType.Interface), In] IOleUndoUnit undoUnit);
      void RedoTo([MarshalAs(UnmanagedType.Interface), In] IOleUndoUnit undoUnit);
      [return: MarshalAs(UnmanagedType.Interface)]
      IEnumOleUndoUnits EnumUndoable();
      [return: MarshalAs(UnmanagedType.Interface)]
      IEnumOleUndoUnits EnumRedoable();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetLastUndoDescription();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetLastRedoDescription();
      void Enable([MarshalAs(UnmanagedType.Bool), In] bool fEnable);
    }

    [Guid("B3E7C340-EF97-11CE-9BC9-00AA00608E01"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    internal interface IEnumOleUndoUnits
    {
      /// <summary>
      /// PreserveSig members return the raw HRESULT instead of throwing. The discard loops rely on
      /// Next returning 0 while units remain.
      /// </summary>
      [PreserveSig]
      [return: MarshalAs(UnmanagedType.I4)]
      int Next([In, MarshalAs(UnmanagedType.U4)] int numDesired, [Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Interface, SizeParamIndex = 0)] IOleUndoUnit[] units, [MarshalAs(UnmanagedType.U4)] out int numReceived);
      void Bogus();
      [PreserveSig]
      int Skip([In, MarshalAs(UnmanagedType.I4)] int numToSkip);
      [PreserveSig]
      int Reset();
      [PreserveSig]
      int Clone([Out, MarshalAs(UnmanagedType.Interface)] IEnumOleUndoUnits enumerator);
    }

    [Guid("A1FAF330-EF97-11CE-9BC9-00AA00608E01"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    internal interface IOleParentUndoUnit : IOleUndoUnit
    {
      [PreserveSig]
      [return: MarshalAs(UnmanagedType.I4)]
      int Open([MarshalAs(UnmanagedType.Interface), In] IOleParentUndoUnit parentUnit);
      [PreserveSig]
      [return: MarshalAs(UnmanagedType.I4)]
      int Close([MarshalAs(UnmanagedType.Interface), In] IOleParentUndoUnit parentUnit, [MarshalAs(UnmanagedType.Bool), In] bool fCommit);
      [PreserveSig]
      [return: MarshalAs(UnmanagedType.I4)]
      int Add([MarshalAs(UnmanagedType.Interface), In] IOleUndoUnit undoUnit);
      [PreserveSig]
      [return: MarshalAs(UnmanagedType.I4)]
      int FindUnit([MarshalAs(UnmanagedType.Interface), In] IOleUndoUnit undoUnit);
      [PreserveSig]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetParentState([MarshalAs(UnmanagedType.I8)] out long state);
    }

    [Guid("894AD3B0-EF97-11CE-9BC9-00AA00608E01"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    internal interface IOleUndoUnit
    {
      [PreserveSig]
      [return: MarshalAs(UnmanagedType.I4)]
      int Do([MarshalAs(UnmanagedType.Interface), In] IOleUndoManager undoManager);
      [PreserveSig]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetDescription([MarshalAs(UnmanagedType.BStr)] out string bStr);
      [PreserveSig]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetUnitType([MarshalAs(UnmanagedType.I4)] out int clsid, [MarshalAs(UnmanagedType.I4)] out int plID);
      [PreserveSig]
      [return: MarshalAs(UnmanagedType.I4)]
      int OnNextAdd();
    }

    [Guid("6D5140C1-7436-11CE-8034-00AA006009FA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IServiceProvider
    {
      [PreserveSig]
      [return: MarshalAs(UnmanagedType.I4)]
      int QueryService([In] ref Guid sid, [In] ref Guid iid, out IntPtr service);
    }

    private const int E_FAIL = unchecked((int) 0x80004005);

    private readonly IOleUndoManager _manager;
    private bool _enabled = true;

    public UndoManager(HtmlEditor editor)
    {
      var serviceProvider = editor.Document.DomDocument as IServiceProvider;
      // The same GUID is used as both the service identifier and the requested interface.
      Guid serviceGuid = typeof (IOleUndoManager).GUID;
      Guid interfaceGuid = typeof (IOleUndoManager).GUID;
      IntPtr ptrManager;
      int result = serviceProvider.QueryService(ref serviceGuid, ref interfaceGuid, out ptrManager);
      // When the query fails or yields a null pointer, _manager stays null.
      if ((result == 0) && (ptrManager != IntPtr.Zero))
      {
        _manager = (IOleUndoManager) Marshal.GetObjectForIUnknown(ptrManager);
        // GetObjectForIUnknown gives the runtime wrapper its own reference, so the one returned by
        // QueryService is released here.
        Marshal.Release(ptrManager);
      }
    }

    public bool CanUndo
    {
      get
      {
        int fetched = 0;
        IOleUndoUnit[] unit = {null};
        // Fetching a single unit is enough to tell whether the undo stack is empty.
        _manager.EnumUndoable().Next(1, unit, out fetched);
        return fetched > 0;
      }
    }

    public string UndoDescription
    {
      get
      {
        // Any exception from the manager yields an empty description.
        try
        {
          return CanUndo ? _manager.GetLastUndoDescription() : "";
        }
        catch
        {
          return "";
        }
      }
    }

    public bool CanRedo
    {
      get
      {
        int fetched = 0;
        IOleUndoUnit[] unit = {null};
        _manager.EnumRedoable().Next(1, unit, out fetched);
        return fetched > 0;
      }
    }

    public string RedoDescription
    {
      get { return CanRedo ? _manager.GetLastRedoDescription() : string.Empty; }
    }

    public bool Enabled
    {
      get { return _enabled; }
      set
      {
        // The flag is kept here because the manager's interface offers no way to read the enabled
        // state back.
        _enabled = value;
        _manager.Enable(value);
      }
    }

    public void Undo()
    {
      int fetched = 0;
      IOleUndoUnit[] unit = {null};
      // The first enumerated unit is the newest, and UndoTo reverses units down to and including
      // the one given, so one call undoes one step.
      _manager.EnumUndoable().Next(1, unit, out fetched);
      if (fetched > 0)
        _manager.UndoTo(unit[0]);
    }

    public void Redo()
    {
      int fetched = 0;
      IOleUndoUnit[] unit = {null};
      // RedoTo with the first redoable unit redoes one step.
      _manager.EnumRedoable().Next(1, unit, out fetched);
      if (fetched > 0)
        _manager.RedoTo(unit[0]);
    }

    public void ClearUndoAndRedo()
    {
      // int.MaxValue stands for no limit, and each loop stops as soon as its stack yields no unit.
      DiscardUndo(int.MaxValue);
      DiscardRedo(int.MaxValue);
    }

    public void DiscardUndo(int items = 1)
    {
      // The stack is enumerated afresh on each pass because DiscardFrom changes it. An items value
      // of zero or below discards nothing.
      for (int i = 0; i < items; i++)
      {
        int fetched = 0;
        IOleUndoUnit[] unit = {null};
        IEnumOleUndoUnits units = _manager.EnumUndoable();
        units.Next(1, unit, out fetched);
        if (fetched <= 0) break;
        // DiscardFrom drops the unit it is given and every one below it, so each pass hands it the
        // last, oldest unit and one entry goes.
        IOleUndoUnit[] older = {null};
        // With undo units A, B, C from newest to oldest, this loop walks to C, and DiscardFrom(C)
        // leaves A and B.
        while (units.Next(1, older, out fetched) == 0 && fetched > 0)
          unit[0] = older[0];
        _manager.DiscardFrom(unit[0]);
      }
    }

    public void DiscardRedo(int items = 1)
    {
      // Mirrors DiscardUndo on the redo stack, removing on each pass the unit its enumerator
      // yields last.
      for (int i = 0; i < items; i++)
      {
        int fetched = 0;
        IOleUndoUnit[] unit = {null};
        IEnumOleUndoUnits units = _manager.EnumRedoable();
        units.Next(1, unit, out fetched);
        if (fetched <= 0) break;
        IOleUndoUnit[] older = {null};
        while (units.Next(1, older, out fetched) == 0 && fetched > 0)
          unit[0] = older[0];
        _manager.DiscardFrom(unit[0]);
      }
    }
  }
}
