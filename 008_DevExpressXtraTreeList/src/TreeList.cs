using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;

using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Paint;
using DevExpress.Utils.Serializing;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;

using DevExpress.XtraPrinting;

using DevExpress.Utils.About;

using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Scrolling;
using DevExpress.XtraTreeList.Painter;
using DevExpress.XtraTreeList.Handler;
using DevExpress.XtraTreeList.Printing;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.StyleFormatConditions;

using Bitmap = System.Drawing.Bitmap;

namespace DevExpress.XtraTreeList {
	public partial class TreeList : EditorContainer, IPrintable, IXtraSerializable, INavigatableControl, IToolTipControlClient, IAppearanceOwner, ISupportLookAndFeel {
		#region license
		private int focusedNodeChangedCounter = 0;
		private TreeListNode currentSetFocus = null;

		/// <summary>
		///   <para>Initializes a new instance of the TreeList class with default settings.</para>
		/// </summary>
		public TreeList() {
			LicenseManager.Validate(this.GetType(), null);
			// The appearance and look-and-feel objects are created and hooked up before the
			// painter, view info and handler. The creation methods that follow can then rely on
			// them.
			appearance = new TreeListAppearanceCollection(this);
			appearance.Changed += new EventHandler(OnAppearanceChanged);
			lookAndFeel = new DevExpress.LookAndFeel.Helpers.ControlUserLookAndFeel(this);
			lookAndFeel.StyleChanged += new EventHandler(OnLookAndFeel_StyleChanged);
			elementsLookAndFeel = new DevExpress.LookAndFeel.Helpers.EmbeddedLookAndFeel();
			// The embedded look-and-feel is configured before the scroll bars take it as their
			// parent look-and-feel further down.
			UpdateElementsLookAndFeel();
			painter = CreatePainterCore();
			viewInfo = CreateViewInfo();
			handler = CreateHandler();
			printer = CreatePrinter();
			customizationForm = null;
			navigationHelper = new NavigatableControlHelper();
			scrollInfo = new DevExpress.XtraTreeList.Scrolling.ScrollInfo(this);
			scrollInfo.VScroll.ValueChanged += new EventHandler(OnVScroll);
			scrollInfo.HScroll.ValueChanged += new EventHandler(OnHScroll);
			scrollInfo.VScroll.LookAndFeel.ParentLookAndFeel = ElementsLookAndFeel;
			scrollInfo.HScroll.LookAndFeel.ParentLookAndFeel = ElementsLookAndFeel;
			// The scroll bars are child controls, so they are added to Controls after their events
			// and look-and-feel have been set.
			Controls.AddRange(new System.Windows.Forms.Control[] { scrollInfo.VScroll, scrollInfo.HScroll });
			horzScrollVisibility = ScrollVisibility.Auto;
			vertScrollVisibility = ScrollVisibility.Auto;
			nodes = new TreeListNodes(this);
			columns = CreateColumns();
			columns.CollectionChanged += new System.ComponentModel.CollectionChangeEventHandler(Columns_Changed);
			dataSource = null;
			dataMember = string.Empty;
			currencyManager = null;
			data = CreateDataCore();
			VisibleColumns = new VisibleColumnsList();
			SortedColumns = new VisibleColumnsList();
			// The comparer holds the SortedColumns list, so SortedColumns must be created first.
			nodesComparer = new NodesComparer(this, SortedColumns);
			nodesIterator = CreateNodesIterator();
			selection = new TreeListMultiSelection(this);
			ToolTipController = new ToolTipController();
			errorInfo = new DevExpress.Utils.ErrorInfo();
			errorInfo.Changed += new EventHandler(OnErrorInfo_Changed);
			rootValue = 0;
			// -1 marks that no node is being deleted.
			deletingNodeID = -1;
			pressedColumn = sizedColumn = null;
			pressedNode = null;
			stateImageList = selectImageList = columnsImageList = null;
			// All update and reentrancy counters start at zero, which means nothing is locked.
			lockUpdate = lockScrollUpdate = lockSort = lockListChanged = lockUpdateDataSource = lockUnbound =
				lockReloadNodes = lockDelete = lockRefresh = lockDeserializing = lockExpandCollapse = 0;
			keyFieldName = defKeyFieldName;
			parentFieldName = defParentFieldName;
			imageIndexFieldName = defImageIndexFieldName;
			previewFieldName = string.Empty;
			borderStyle = BorderStyles.Default;
			showButtonMode = ShowButtonModeEnum.ShowForFocusedCell;
			autoHeights = new Hashtable();

			optionsView = CreateOptionsView();
			optionsView.Changed += new BaseOptionChangedEventHandler(OnOptionsViewChanged);
			optionsBehavior = CreateOptionsBehavior();
			optionsBehavior.Changed += new BaseOptionChangedEventHandler(OnOptionsBehaviorChanged);
			optionsPrint = CreateOptionsPrint();
			optionsPrint.Changed += new BaseOptionChangedEventHandler(OnOptionsPrintChanged);
			optionsSelection = CreateOptionsSelection();
			optionsSelection.Changed += new BaseOptionChangedEventHandler(OnOptionsSelectionChanged);
			optionsMenu = CreateOptionsMenu();

			ClearInternalSettings();
			// -1 means the row and column panel heights are calculated automatically rather than
			// fixed.
			rowHeight = columnPanelRowHeight = -1;
			previewLineCount = 1;
			customizationRowCount = 7;
			indicatorWidth = -1;
			rowAsFooterCount = 0;
			dragExpandDelay = 1000;
			horzScrollStep = 3;
			treeLineStyle = LineStyle.Percent50;
			viewStyles = new StyleHashTable(this);
			viewStylesInfo = CreateViewStylesInfo();
			bestFitVisibleOnly = false;
			treeListDisposing = mouseIn = false;
			blending = null;
			styles = new DevExpress.Utils.ViewStyleHashtable();
			styles.CollectionChanged += new System.ComponentModel.CollectionChangeEventHandler(OnStyleCollectionChanged);
			styles.IsNeedSerializeStyle += new DevExpress.Utils.CheckIsNeedSerializeStyleEventHandler(OnCheckIsNeedSerializeStyle);
			customizationFormBounds = new Rectangle();
			layoutVersion = string.Empty;
			// Dropping is allowed only when node dragging is enabled. The options object is
			// therefore created before this line runs.
			AllowDrop = OptionsBehavior.DragNodes;
			SetUpControlStyles();
			// The view styles are set up last, because they need the update locks, view info and
			// style tables created above.
			SetUpViewStyles();
		}

		/// <summary>
		/// Each object below is a unique key for an event handler list. A static constructor
		/// creates each key only once for the whole type.
		/// </summary>
		static TreeList() {
			cellValueChanging = new object();
			cellValueChanged = new object();
			columnChanged = new object();
			getStateImage = new object();
			getSelectImage = new object();
			getPreviewText = new object();
			getPrintPreviewText = new object();
			getPrintCustomSummaryValue = new object();
			getCustomSummaryValue = new object();
			customNodeCellEdit = new object();
			nodeCellStyle = new object();
			getNodeDisplayValue = new object();
			beforeExpand = new object();
			beforeCollapse = new object();
			beforeDragNode = new object();
			beforeFocusNode = new object();
			afterExpand = new object();
			afterCollapse = new object();
			afterDragNode = new object();
			afterFocusNode = new object();
			calcNodeHeight = new object();
			calcNodeDragImageIndex = new object();
			nodeChanged = new object();
			focusedNodeChanged = new object();
			focusedColumnChanged = new object();
			compareNodeValues = new object();
			validatingEditor = new object();
			validateNode = new object();
			invalidValueException = new object();
			invalidNodeException = new object();
			selectionChanged = new object();
			stateChanged = new object();
			dragCancelNode = new object();
			showCustomizationForm = new object();
			hideCustomizationForm = new object();
			columnButtonClick = new object();
			shownEditor = new object();
			hiddenEditor = new object();
			customDrawNodeIndicator = new object();
			customDrawNodeImages = new object();
			customDrawColumnHeader = new object();
			customDrawNodePreview = new object();
			customDrawNodeButton = new object();
			customDrawNodeCell = new object();
			customDrawFooter = new object();
			customDrawRowFooter = new object();
			customDrawFooterCell = new object();
			customDrawRowFooterCell = new object();
			customDrawEmptyArea = new object();
			treelistMenuItemClick = new object();
			showTreeListMenu = new object();
			leftCoordChanged = new object();
			topVisibleNodeIndexChanged = new object();
			stateImageClick = new object();
			selectImageClick = new object();
			defaultPaintHelperChanged = new object();
			showingEditor = new object();
			nodesReloaded = new object();
			createCustomNode = new object();
			startSorting = new object();
			endSorting = new object();
			layoutUpdated = new object();
			layoutUpgrade = new object();
			beforeLoadLayout = new object();
			DXLicense license = LicenseManager.Validate(typeof(TreeList), null) as DXLicense;
			if(license == null || license.LicType == DXLicenseType.Trial)
				About();
		}

		/// <summary>
		/// Child controls are not excluded from look-and-feel changes; this always returns false.
		/// </summary>
		bool DevExpress.LookAndFeel.ISupportLookAndFeel.IgnoreChildren { get { return false; } }

		void SetUpControlStyles() {
			// Together these styles give flicker-free custom painting: the control draws itself,
			// into a double buffer, from WM_PAINT only, and may use a transparent back color.
			SetStyle(
				 ControlStyles.UserPaint | ControlStyles.DoubleBuffer |
				 ControlStyles.AllPaintingInWmPaint |
				 ControlStyles.SupportsTransparentBackColor, true);
		}

		void SetUpViewStyles() {
			// The default styles are restored and the view styles filled inside one update lock.
			// Layout is recalculated once, at EndUpdate, instead of after every style change. The
			// finally block releases the lock even if filling the styles throws.
			BeginUpdate();
			try {
				RestoreDefaultStyles();
				FillViewStyles(viewStyles);
			}
			finally {
				EndUpdate();
			}
		}

		/// <summary>
		/// Disposes of the object.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// The flag is set before the disposing guard, so code that runs while the control is
			// being torn down can check TreeListDisposing.
			treeListDisposing = disposing;
			// The IsDisposed check keeps a second Dispose(true) call from detaching handlers and
			// disposing owned objects twice.
			if (disposing && !IsDisposed) {
				DestroyCustomization();
				Data.Dispose();
				// Assigning null through the property, rather than clearing the field, lets the
				// setter detach from the current binding manager.
				CurrencyManager = null;
				// Handlers are removed before the look-and-feel, styles and scroll bars are torn
				// down. This stops change notifications from calling back into a control that is
				// half disposed.
				lookAndFeel.StyleChanged -= new EventHandler(OnLookAndFeel_StyleChanged);
				lookAndFeel.Dispose();
				elementsLookAndFeel.Dispose();
				appearance.Changed -= new EventHandler(OnAppearanceChanged);
				styles.CollectionChanged -= new System.ComponentModel.CollectionChangeEventHandler(OnStyleCollectionChanged);
				styles.IsNeedSerializeStyle -= new DevExpress.Utils.CheckIsNeedSerializeStyleEventHandler(OnCheckIsNeedSerializeStyle);
				styles.Clear();
				columns.CollectionChanged -= new System.ComponentModel.CollectionChangeEventHandler(Columns_Changed);
				scrollInfo.VScroll.ValueChanged -= new EventHandler(OnVScroll);
				scrollInfo.HScroll.ValueChanged -= new EventHandler(OnHScroll);
				errorInfo.Changed -= new EventHandler(OnErrorInfo_Changed);
				errorInfo.ClearErrors();
				optionsView.Changed -= new BaseOptionChangedEventHandler(OnOptionsViewChanged);
				optionsBehavior.Changed -= new BaseOptionChangedEventHandler(OnOptionsBehaviorChanged);
				optionsPrint.Changed -= new BaseOptionChangedEventHandler(OnOptionsPrintChanged);
				optionsSelection.Changed -= new BaseOptionChangedEventHandler(OnOptionsSelectionChanged);
				printer.Dispose();
				viewInfo.Dispose();
				painter.Dispose();
				handler.Dispose();
				viewStyles.Clear();
				VisibleColumns.Clear();
				// VisibleColumns is cleared before Columns, so the visible list holds no entries
				// for columns that are being removed.
				Columns.Clear();
				ClearAutoHeights();
			}
			// The base class is always called, even when this is not a managed dispose or the
			// control is already disposed.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Shows the About form which provides information about the TreeList.
		/// </summary>
		public static void About() {
			DevExpress.Utils.About.AboutForm.Show(typeof(TreeList), 
				DevExpress.Utils.About.ProductKind.DXperienceWin, 
				new int[] { 68, 69, 700, 720, 721 });
		}
		#endregion

		#region design

		/// <summary>
		///   <para>Gets or sets the control's data source.</para>
		/// </summary>
		[Category("Data"),
		TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design"),
		DefaultValue(null)]
		public object DataSource {
			get { return dataSource; }
			set {
				// Assigning the same reference again is ignored, so rebinding the same object does
				// not reload the data. UpdateDataSourceOnChangeDataSource runs only on a real
				// change.
				if(DataSource == value) return;
				dataSource = value;
				UpdateDataSourceOnChangeDataSource();
			}
		}

		/// <summary>
		///   <para>Gets or sets a string that specifies the table in the TreeList's control's data source to bind to.</para>
		/// </summary>
		[Category("Data"),
		Localizable(true),
		DefaultValue(""),
		Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string DataMember {
			get { return dataMember; }
			set {
				// A null value is normalized to an empty string before the comparison, so
				// assigning null or "" counts as the same value and never triggers a reload.
				if(value == null)
					value = string.Empty;
				if(DataMember == value) return;
				dataMember = value;
				UpdateDataSourceOnChangeDataSource();
			}
		}

		/// <summary>
		/// Gets or sets the node's Id whose children nodes are shown in the hierarchy.
		/// </summary>
		[DefaultValue(0), Localizable(true),
		Editor("DevExpress.Utils.Editors.UIObjectEditor, DevExpress.Utils3",
			typeof(System.Drawing.Design.UITypeEditor)),
		XtraSerializableProperty,
		Category("Data")]
		public object RootValue {
			get { return rootValue; }
			set {
				// Unlike the field-name setters, this one stores the value without any change
				// check and without reloading the nodes. The new root takes effect only when the
				// data is next rebuilt.
				rootValue = value;
			}
		}

		/// <summary>
		///   <para>Specifies the list of images to be displayed in state images column.</para>
		/// </summary>
		[DefaultValue(null), Category("Appearance")]
		public ImageList StateImageList {
			get { return stateImageList; }
			set {
				if(StateImageList != value) {
					stateImageList = value;
					// The image list affects the cached view metrics, so the resource cache is
					// marked for rebuilding before LayoutChanged recalculates the layout.
					ViewInfo.RC.NeedsRestore = true;
					LayoutChanged();
				}
			}
		}

		/// <summary>
		///  <para>Specifies the list of select images.</para>
		/// </summary>
		[DefaultValue(null), Category("Appearance")]
		public ImageList SelectImageList {
			get { return selectImageList; }
			set {
				if(SelectImageList != value) {
					selectImageList = value;
					ViewInfo.RC.NeedsRestore = true;
					LayoutChanged();
				}
			}
		}

		/// <summary>
		///   <para>Specifies the list of images to be displayed in column indicators.</para>
		/// </summary>
		[DefaultValue(null), Category("Appearance")]
		public ImageList ColumnsImageList {
			get { return columnsImageList; }
			set {
				if(ColumnsImageList != value) {
					columnsImageList = value;
					ViewInfo.RC.NeedsRestore = true;
					LayoutChanged();
				}
			}
		}

		/// <summary>
		///   <para>Gets or sets the name of the data source field that provides the image indexes for each tree list item.</para>
		/// </summary>
		[
		TypeConverter("DevExpress.XtraTreeList.Design.TypeConverters.FieldNameTypeConverter, DevExpress.XtraTreeList3.Design"),
		Category("Data"),
		DefaultValue("ImageIndex"), Localizable(true),
		XtraSerializableProperty
		]
		public string ImageIndexFieldName {
			get { return imageIndexFieldName; }
			set {
				// Null is stored as an empty string, so the getter never returns null.
				// ServiceColumnChanged is told about the change only when the normalized name
				// actually differs.
				if(value == null)
					value = string.Empty;
				if(ImageIndexFieldName != value) {
					imageIndexFieldName = value;
					ServiceColumnChanged(ServiceColumnEnum.ImageIndexFieldName, ImageIndexFieldName);
				}
			}
		}

		/// <summary>
		///   <para>Gets or sets the name of the data source field that provides the key field values.</para>
		/// </summary>
		[
		TypeConverter("DevExpress.XtraTreeList.Design.TypeConverters.FieldNameTypeConverter, DevExpress.XtraTreeList3.Design"),
		Category("Data"),
		DefaultValue("ID"), Localizable(true),
		XtraSerializableProperty
		]
		public string KeyFieldName {
			get { return keyFieldName; }
			set {
				if(value == null)
					value = string.Empty;
				if(KeyFieldName != value) {
					keyFieldName = value;
					ServiceColumnChanged(ServiceColumnEnum.KeyFieldName, KeyFieldName);
				}
			}
		}

		/// <summary>
		///   <para>Gets or sets the name of the data source field that provides the parent field values.</para>
		/// </summary>
		[
		TypeConverter("DevExpress.XtraTreeList.Design.TypeConverters.FieldNameTypeConverter, DevExpress.XtraTreeList3.Design"),
		Category("Data"),
		DefaultValue("ParentID"), Localizable(true),
		XtraSerializableProperty]
		public string ParentFieldName {
			get { return parentFieldName; }
			set {
				if(value == null)
					value = string.Empty;
				if(ParentFieldName != value) {
					parentFieldName = value;
					ServiceColumnChanged(ServiceColumnEnum.ParentFieldName, ParentFieldName);
				}
			}
		}

		/// <summary>
		///   <para>Gets or sets the name of the data source field that provides the preview field values.</para>
		/// </summary>
		[
		TypeConverter("DevExpress.XtraTreeList.Design.TypeConverters.FieldNameTypeConverter, DevExpress.XtraTreeList3.Design"),
		Category("Data"),
		DefaultValue(""), Localizable(true),
		XtraSerializableProperty
		]
		public string PreviewFieldName {
			get { return previewFieldName; }
			set {
				if(value == null)
					value = string.Empty;
				if(PreviewFieldName != value) {
					previewFieldName = value;
					LayoutChanged();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		Obsolete("You must use the OptionsView property instead")]
		public ViewOptionsFlags ViewOptions { 
			// Reading this obsolete property always returns None; the live settings are in
			// OptionsView.
			get { return ViewOptionsFlags.None; }
			set {
				// This legacy flags property is applied only while the control is loading, so
				// designer code that still sets it is converted into the options object. At run
				// time, setting it has no effect, and reading it always returns None.
				if(IsLoading)
					OptionsView.ConvertFromFlags(value);
			}
		}

		bool ShouldSerializeOptionsView() {
			// The options object itself decides whether the designer writes it to code, so
			// unchanged defaults are left out.
			return OptionsView.ShouldSerializeCore(this);
		}

		/// <summary>
		///   <para>Provides access to the tree list's view options that allow you to customize the control's view at run-time.</para>
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cloned),
		Category("Options")]
		public TreeListOptionsView OptionsView { 
			get { return optionsView; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		Obsolete("You must use the OptionsSelection property instead")] 
		public SelectionOptionsFlags SelectionOptions { 
			get { return SelectionOptionsFlags.None; }
			set {
				if(IsLoading)
					OptionsSelection.ConvertFromFlags(value);
			}
		}

		bool ShouldSerializeOptionsSelection() {
			return OptionsSelection.ShouldSerializeCore(this);
		}

		/// <summary>
		///   <para>Provides access to the tree list's selection options that allow you to customize the control's selection processing.</para>
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), 
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cloned), 
		Category("Options")]
		public TreeListOptionsSelection OptionsSelection { 
			get { return optionsSelection; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		Obsolete("You must use the OptionsBehavior property instead")] 
		public BehaviorOptionsFlags BehaviorOptions { 
			get { return BehaviorOptionsFlags.None; }
			set {
				if(IsLoading) {
					OptionsBehavior.ConvertFromFlags(value);
					// The old behavior flags also carried MultiSelect, and that bit now belongs to
					// OptionsSelection. It is therefore moved there separately, in addition to the
					// behavior conversion.
					OptionsSelection.SetMultiSelect((BehaviorOptionsFlags.MultiSelect & value) != 0);
				}
			}
		}

		bool ShouldSerializeOptionsBehavior() {
			return OptionsBehavior.ShouldSerializeCore(this);
		}

		/// <summary>
		///   <para>Provides access to the tree list's behavior options that allow you to customize the control's behavior at run-time.</para>
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cloned),
		Category("Options")]
		public TreeListOptionsBehavior OptionsBehavior { 
			get { return optionsBehavior; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		Obsolete("You must use the OptionsPrint property instead")] 
		public PrintOptionsFlags PrintOptions { 
			get { return PrintOptionsFlags.None; }
			set {
				if(IsLoading)
					OptionsPrint.ConvertFromFlags(value);
			}
		}

		bool ShouldSerializeOptionsPrint() {
			return OptionsPrint.ShouldSerializeCore(this);
		}

		/// <summary>
		///   <para>Provides access to the settings that specify various details of the printable tree's layout.</para>
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cloned),
		Category("Options")]
		public TreeListOptionsPrint OptionsPrint { 
			get { return optionsPrint; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		Obsolete("You must use the OptionsMenu property instead")] 
		public MenuOptionsFlags MenuOptions { 
			get { return MenuOptionsFlags.None; }
			set {
				if(IsLoading)
					OptionsMenu.ConvertFromFlags(value);
			}
		}

		bool ShouldSerializeOptionsMenu() {
			return OptionsMenu.ShouldSerializeCore(this);
		}

		/// <summary>
		///   <para>Provides access to the tree list's menu options that allow you to customize built-in functionality.</para>
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content), 
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cloned), 
		Category("Options")]
		public TreeListOptionsMenu OptionsMenu { 
			get { return optionsMenu; }
		}

		/// <summary>
		/// Gets or sets the style of the tree list's border.
		/// </summary>
		[DefaultValue(BorderStyles.Default), Category("Appearance"),
		XtraSerializableProperty]
		public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle {
			get { return borderStyle; }
			set {
				if(BorderStyle == value) return;
				borderStyle = value;
				LayoutChanged();
			}
		}

		[
		XtraSerializableProperty,
		DefaultValue(ShowButtonModeEnum.ShowForFocusedCell), Localizable(true),
		Category("Appearance")]
		public ShowButtonModeEnum ShowButtonMode {
			get { return showButtonMode; }
			set {
				if(ShowButtonMode != value) {
					showButtonMode = value;
					LayoutChanged();
				}
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Obsolete()]
		public int GroupButtonSize {
			// This obsolete property always returns -1, and assigned values are discarded.
			get { return -1; }
			set { }
		}

		/// <summary>
		///   <para>Gets or sets the indicator panel's width.</para>
		/// </summary>
		[DefaultValue(-1), Category("Appearance"),
		XtraSerializableProperty]
		public virtual int IndicatorWidth {
			get { return indicatorWidth; }
			set {
				// Any width below 4, including 0 and negative values, is stored as -1 rather than
				// rejected, so -1 is the only stored value under 4. For example, 3 becomes -1,
				// while 4 and 20 are kept as given.
				if(value < 4) value = -1;
				if(IndicatorWidth == value) return;
				indicatorWidth = value;
				LayoutChanged();
			}
		}

		/// <summary>
		///   <para>Gets or sets the maximum number of lines that can be dedicated to displaying a node's preview text within a tree list.</para>
		/// </summary>
		[
		XtraSerializableProperty,
		Category("Appearance"),
		DefaultValue(1), Localizable(true)]
		public int PreviewLineCount {
			get { return previewLineCount; }
			set {
				// This clamps to the range 1..10 before the change check, so 0 becomes 1 and 25
				// becomes 10. LayoutChanged therefore runs only when the clamped value differs
				// from the current one.
				if(value < 1) value = 1;
				if(value > 10) value = 10;
				if(PreviewLineCount != value) {
					previewLineCount = value;
					LayoutChanged();
				}
			}
		}

		/// <summary>
		///   <para>Gets or sets the number of tree list columns displayed within a row customization window.</para>
		/// </summary>
		[DefaultValue(7), Localizable(true), Category("Appearance"),
		XtraSerializableProperty]
		public int CustomizationRowCount {
			get { return customizationRowCount; }
			set {
				// This clamps to 3..30. The form is resized only when the clamped value actually
				// changes and a customization form exists.
				if(value < 3) value = 3;
				if(value > 30) value = 30;
				if(customizationRowCount != value) {
					customizationRowCount = value;
					if(CustomizationForm != null)
						CustomizationForm.UpdateSize();
				}
			}
		}

		/// <summary>
		/// Gets the minimal value possible for the RowHeight property.
		/// </summary>
		protected virtual int MinRowHeight { get { return 8; } }

		internal int CheckRowHeight(int value) {
			// -1 passes through unchanged and every other value below MinRowHeight is raised to
			// it. With the default of 8, a value of 5 becomes 8, -1 stays -1, and -5 becomes 8.
			if(value < MinRowHeight && value != -1) value = MinRowHeight;
			return value;
		}
		/// <summary>
		///   <para>Specifies the tree list node's row height.</para>
		/// </summary>
		[DefaultValue(-1), Localizable(true), Category("Appearance"),
		XtraSerializableProperty]
		public int RowHeight {
			get { return rowHeight; }
			set {
				value = CheckRowHeight(value);
				if(RowHeight == value) return;
				rowHeight = value;
				viewInfo.RC.NeedsRestore = true;
				LayoutChanged();
			}
		}

		/// <summary>
		///   <para>Gets or sets the column panel's height.</para>
		/// </summary>
		[DefaultValue(-1), Localizable(true), Category("Appearance"),
		XtraSerializableProperty]
		public int ColumnPanelRowHeight {
			get { return columnPanelRowHeight; }
			set {
				// Only values below -1 are clamped here; 0 and small positive heights are stored
				// as given. For example, -7 becomes -1 and 0 stays 0.
				if(value < -1) value = -1;
				if(ColumnPanelRowHeight != value) {
					columnPanelRowHeight = value;
					viewInfo.RC.NeedsRestore = true;
					LayoutChanged();
				}
			}
		}

		/// <summary>
		///   <para>Gets or sets the time delay (in milliseconds) before a node within a tree list is automatically expanded upon dragging.</para>
		/// </summary>
		[DefaultValue(1000), Localizable(true), Category("Behavior"),
		XtraSerializableProperty]
		public int DragExpandDelay {
			get { return dragExpandDelay; }
			set {
				// This clamps to 5..4000 milliseconds. Unlike the other setters here, it runs no
				// change check and triggers no relayout, because the delay is only read while
				// dragging.
				if(value < 5) value = 5;
				if(value > 4000) value = 4000;
				dragExpandDelay = value;
			}
		}

		/// <summary>
		/// Gets the customization form.
		/// </summary>
		[Browsable(false)]
		public DevExpress.XtraTreeList.Columns.TreeListCustomizationForm CustomizationForm {
			get { return customizationForm; }
		}

		/// <summary>
		/// Gets the NodesIterator component that is used to handle the TreeList's nodes.
		/// </summary>
		[Browsable(false)]
		public DevExpress.XtraTreeList.Nodes.Operations.TreeListNodesIterator NodesIterator {
			get { return nodesIterator; }
		}

		/// <summary>
		/// Gets the Painter object used to draw the TreeList.
		/// </summary>
		[Browsable(false)]
		public DevExpress.XtraTreeList.Painter.TreeListPainter Painter {
			get { return painter; }
		}

		/// <summary>
		/// Gets the currect state of the TreeList.
		/// </summary>
		[Browsable(false)]
		public TreeListState State { get { return Handler.State; } }

		/// <summary>
		/// Gets a value indicating whether the TreeList is in unbound mode.
		/// </summary>
		[Browsable(false)]
		public bool IsUnboundMode { get { return Data.IsUnboundMode; } }

		/// <summary>
		/// Gets a value indicating whether the in-place editor can be invoked for the current cell.
		/// </summary>
		[Browsable(false)]
		public virtual bool CanShowEditor {
			get {
				// These checks run in order from cheapest to costliest. RaiseShowingEditor is the
				// last step, so handlers are raised only when the state, the Editable option, the
				// focused indices and the column's AllowEdit have all passed.
				if(State != TreeListState.MouseHover && State != TreeListState.NodePressed) return false;
				if(!OptionsBehavior.Editable) return false;
				// Both indices must fall inside the current rows and visible columns, so
				// FocusedColumn can be dereferenced on the next line. An empty tree (RowCount 0)
				// or no visible columns always returns false here.
				if(FocusedRowIndex < 0 || FocusedRowIndex > RowCount - 1 || FocusedCellIndex < 0 || FocusedCellIndex > VisibleColumnCount - 1) return false;
				if(!FocusedColumn.OptionsColumn.AllowEdit) return false;
				bool cancel = false;
				RaiseShowingEditor(ref cancel);
				return !cancel;
			}
		}

		/// <summary>
		/// Causes only visible columns to be processed when you call the BestFitColumns method.
		/// </summary>
		[DefaultValue(false), Localizable(true),
		XtraSerializableProperty,
		Category("Behavior")]
		public bool BestFitVisibleOnly {
			get { return bestFitVisibleOnly; }
			set { bestFitVisibleOnly = value; }
		}

		/// <summary>
		/// Gets a value indicating whether the control is currently being disposed.
		/// </summary>
		[Browsable(false)]
		public bool TreeListDisposing { get { return treeListDisposing; } }

		/// <summary>
		/// Gets a value that allows you to access the list of nodes currently selected by the user.
		/// </summary>
		[Browsable(false)]
		public TreeListMultiSelection Selection { get { return selection; } }

		bool ShouldSerializeLookAndFeel() {
			return LookAndFeel.ShouldSerialize();
		}

		/// <summary>
		/// Specifies the look and feel settings for the tree list.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance")]
		public virtual DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }

		protected internal DevExpress.LookAndFeel.UserLookAndFeel ElementsLookAndFeel { get { return elementsLookAndFeel; } }	
		#endregion
	}
}
