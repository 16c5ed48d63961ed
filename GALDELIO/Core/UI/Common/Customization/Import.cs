/*
 * Converts legacy UI customization data into menu and toolbar structures held by the UIFactory
 * singleton, then stores them in the preferences and writes a template XML file. The data comes
 * either from an XML export of an old parameter table or from old preference entries. Both import
 * paths first fill one flat key/value map with counts, encoded Menu_, Command_ and ToolStrip_
 * strings, and a colon-separated category list; ConvertMenus and ConvertSingleToolStrip then
 * decode those strings. Menus must be converted before toolbars, because toolbar entries reuse the
 * sub_ item containers and command objects that menu conversion registers under the same command
 * name. CreateTemplates finally collects the factory's nodes, containers, display items and
 * commands into one XML document.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Xml;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace GALDELIO.Core.UI.Common.Customization
{
    public class Import
    {
        /// <summary>
        /// Flat map from legacy key to raw value, with keys such as MenuCount, CommandCount,
        /// ToolstripCount, Menu_1, Command_7, ToolStrip_2 and UICustomizationCategories. The
        /// conversion methods read it with the indexer, so a missing key throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, string> myCommands;
        /// <summary>
        /// Category names in the order they appear in UICustomizationCategories; field 2 of a
        /// command's colon list is an index into this list.
        /// </summary>
        private List<string> myCategories;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Import()
        {
            myCommands = new Dictionary<string, string>();
            myCategories = new List<string>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImportOldMdbXml(String thePath)
        {
            XmlDocument aDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities referenced by the
            // file.
            aDoc.XmlResolver = null;
            aDoc.Load(thePath);

            // Each tblParameters child of the root is one parameter row whose fields are child
            // elements read by name; a missing element leaves that field as an empty string.
            XmlNodeList aCusCmdNodes = aDoc.DocumentElement.SelectNodes("tblParameters");

            foreach (XmlNode aCusCmdNode in aCusCmdNodes)
            {
                string aGroup = "";
                string aName = "";
                string aValue = "";
                string aType = "";

                XmlNode aParamNode = aCusCmdNode.SelectSingleNode("ID");
                if (aParamNode != null) 
                {
                    string aId = aParamNode.InnerText.Trim();
                }
                aParamNode = aCusCmdNode.SelectSingleNode("User_ID");
                if (aParamNode != null)
                {
                    string aUserID =  aParamNode.InnerText.Trim();
                }
                aParamNode = aCusCmdNode.SelectSingleNode("ParamGroup");
                if (aParamNode != null)
                {
                    aGroup = aParamNode.InnerText.Trim();
                } 
                aParamNode = aCusCmdNode.SelectSingleNode("Name");
                if (aParamNode != null)
                {
                    aName = aParamNode.InnerText.Trim();
                    // The single ellipsis character is replaced by three dots so that names match
                    // keys written with dots.
                    aName = aName.Replace("…", "...");
                }
                
                aParamNode = aCusCmdNode.SelectSingleNode("ParamValue");
                if (aParamNode != null)
                {
                    aValue = aParamNode.InnerText.Trim();
                }
                aParamNode = aCusCmdNode.SelectSingleNode("Type_ID");
                if (aParamNode != null)
                {
                    aType = aParamNode.InnerText.Trim();
                }
                // Type_ID 1 expects an integer, 2 a number read with English culture (decimal
                // point), and 3 an HTML color; a value in another form makes the conversion throw,
                // which ends the import.
                switch(aType)
                {
                    case "0":   break;
                    case "1":   int aInt = Convert.ToInt32(aValue);
                                break;
                    case "2":   double aDouble = Convert.ToDouble(aValue, System.Globalization.CultureInfo.CreateSpecificCulture("en"));
                                break;
                    case "3":   Color aColor = ColorTranslator.FromHtml(aValue);
                                break;
                }
                // A row named CustomValue is stored under its group instead, so a row with
                // ParamGroup Command_3 lands at key Command_3; all other rows use their Name. Only
                // the first value for a key is kept, and a value already present from an earlier
                // import into this instance also wins.
                if (aName == "CustomValue" && !myCommands.ContainsKey(aGroup))
                    myCommands.Add(aGroup, aValue);
                else if (!myCommands.ContainsKey(aName))
                    myCommands.Add(aName, aValue);
            }
        }

        /// <summary>
        /// Splits on colons and appends the parts, so "A:B:C" gives three entries and an empty
        /// string gives one empty entry. Because it appends, entries from an earlier call stay in
        /// front unless the list is cleared first, as ConvertOldXml does, and they would shift
        /// every index lookup.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void GetCategories()
        {
            String aCategories = myCommands["UICustomizationCategories"];
            String[] aFilteredCategories = aCategories.Split(new char[] {':'});
            foreach (String aCategory in aFilteredCategories)
                myCategories.Add(aCategory);
        }

        /// <summary>
        /// Each Menu_i value has the form window|path with a colon-separated path, so
        /// "Main|File:Edit" gives parent window Main and top items File and Edit. Every top item
        /// becomes a node named top_ plus its text, chained by Prev/Next with the first one as
        /// RootNode. Every command whose menu reference names this menu key is then hung under its
        /// top item or parent command. The menu keys and their count are saved at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void ConvertMenus(PreferencesController thePrefCont)
        {
            UIFactory aUiFactory = UIFactory.Instance;
            // int.Parse throws when MenuCount is missing or not a number; zero converts no menus
            // and saves an empty list.
            int aMenuCount = int.Parse(myCommands["MenuCount"].Trim());

            List<String> aMenuNames = new List<string>();

            for (int i = 1; i <= aMenuCount; i++)
            {
                string aKeyName = "Menu_" + i;

                aMenuNames.Add(aKeyName);

                String aMenuCommand = myCommands[aKeyName];
                string aWindow1 = aMenuCommand.Split(new char[] { '|' })[0];
                // Index 1 requires a '|' in the value; a value without one throws
                // IndexOutOfRangeException.
                string aSplit2 = myCommands[aKeyName].Split(new char[] { '|' })[1];

                String[] aMenuPath = aSplit2.Split(new char[] { ':' });

                UICStructure aStructure = aUiFactory.CreateUICStructure(aKeyName);

                aStructure.Layout = new UILayout();
                aStructure.Layout.ParentWindowName = aWindow1;

                UIStructNode aPrevParent = null;

                foreach (string aItem in aMenuPath)
                {
                    string aMenuName = "top_" + aItem;

                    UIStructNode aUiStruct1 = aUiFactory.CreateUIStructNode(aMenuName);
                    aStructure.Nodes.Add(aUiStruct1);
                    aUiStruct1.Prev = aPrevParent;

                    if (aPrevParent != null)
                        aPrevParent.Next = aUiStruct1;
                    else
                        aStructure.RootNode = aUiStruct1;

                    DisplayItemContainer aItemContainer1 = aUiFactory.CreateDisplayItemContainer(aMenuName);
                    aUiStruct1.DisplayItemContainer = aItemContainer1;

                    // An existing display item with the same top_ name is reused and keeps its old
                    // text; the cast requires it to be a MenuItem.
                    MenuItem aItem1 = (MenuItem)aUiFactory.GetDisplayItem(aMenuName);

                    if (aItem1 == null)
                    {
                        aItem1 = aUiFactory.CreateMenuItem(aMenuName);
                        aItem1.Text = aItem;
                    }

                    aItemContainer1.MenuItems.Add(aItem1);
                    aPrevParent = aUiStruct1;
                }

                // The command list is scanned once for each menu. Commands tied to another menu
                // are skipped, because the parent check below compares the full menu key.
                int aCommandCount = int.Parse(myCommands["CommandCount"].Trim());
                // aPrevNode is passed to CreateNode by ref and advanced there, so all command
                // nodes made in this pass form one Prev/Next chain in command-number order,
                // whatever their parent. Skipped commands do not advance it.
                UIStructNode aPrevNode = null;

                for (int j = 1; j <= aCommandCount; j++)
                {
                    bool isSeparator = false;

                    string aCommandName = "Command_" + j;
                    // Command numbers may have gaps; a missing Command_j is skipped.
                    if (myCommands.ContainsKey(aCommandName))
                    {
                        string aAllCommandInfos = myCommands[aCommandName];
                        // Field 0 is the menu reference, such as Menu_1:2 or Command_5:…, and
                        // field 1 the toolbar placement. Field 2 is the image key. Field 3 is
                        // either the word separator or a colon list of operation id, name,
                        // category index, tooltip, shortcut, binding, toggle and parameter.
                        String[] aMainSection = aAllCommandInfos.Split(new char[] { '|' });
                        
                        String aMenuPath3 = aMainSection[3];
                        String[] aCommandSection = aMenuPath3.Split(new char[] { ':' });


                        String aParent = null;
                        String aCommand = null;
                        String aToolTip = null;
                        String aImage = null;
                        String aShortCut = null;
                        int aOperationID = -1;
                        int aBindingInfo = 0;
                        int aToggle = 0;
                        String aParameter = null;
                        String aCategory = null;
                        int aCategoryIndex = -1;

                        // A separator is named sep plus the command number, so Command_12 gives
                        // sep12, which becomes sub_sep12 below; its other fields are not read.
                        if (aCommandSection.Length == 1 && aCommandSection[0] == "separator")
                        {
                            isSeparator = true;
                            aCommand = "sep" + j;
                        }

                        if (!isSeparator)
                        {
                            // Non-separators need exactly eight colon fields, so a tooltip or
                            // parameter that itself contains a colon makes the conversion throw.
                            if ((aCommandSection.Length) != 8)
                                throw new Exception("Illegal mainsectionlength: " + aCommandSection.Length);
                            if (!int.TryParse(aCommandSection[0], out aOperationID))
                                throw new Exception("Couldn't parse operation id!");
                            aCommand = aCommandSection[1];
                            aToolTip = aCommandSection[3];
                            aShortCut = aCommandSection[4];
                            aBindingInfo = 0;
                            if (!int.TryParse(aCommandSection[5], out aBindingInfo))
                                throw new Exception("Couldn't parse bindinginfo!");
                            aToggle = 0;
                            if (!int.TryParse(aCommandSection[6], out aToggle))
                                throw new Exception("Couldn't parse toggle!");
                            aParameter = aCommandSection[7];
                            aImage = aMainSection[2];

                            aCategory = null;
                            // An unparsable or out-of-range category index leaves the category
                            // null instead of failing.
                            if (Int32.TryParse(aCommandSection[2], out aCategoryIndex))
                            {
                                if (aCategoryIndex >= 0 && aCategoryIndex < myCategories.Count)
                                    aCategory = myCategories[aCategoryIndex];
                            }
                        }

                        String[] aCurrentParentString = aMainSection[0].Split(new char[] { ':' });

                        UIStructNode aNode = null;
                        // From here aParent holds the plain command name, used as item text and as
                        // the command object's key, while aCommand becomes the node name with the
                        // sub_ prefix, e.g. Open and sub_Open.
                        aParent = aCommand;

                        aCommand = "sub_" + aCommand;

                        // For reference Menu_1:2 while Menu_1 is converted, the second entry of
                        // this menu's path is the parent, so with path File:Edit the command goes
                        // under top_Edit. The position is 1-based; 0 or a value past the path
                        // length throws.
                        if (aCurrentParentString[0] == aKeyName)
                        {
                            String aCurrentMenuitem = aMenuPath[int.Parse(aCurrentParentString[1]) - 1];

                            UIStructNode aParentNode = aUiFactory.GetUIStructNode("top_" + aCurrentMenuitem);

                            aNode = CreateNode(aParentNode, aCommand, aParent, ref aPrevNode, isSeparator, aImage, aToolTip, aShortCut);
                            aStructure.Nodes.Add(aNode);
                        }
                        else if (aCurrentParentString[0].StartsWith("Command_"))
                        {
                            // A command nested in another command takes as parent the node named
                            // sub_ plus field 1 of that command's colon list, which is the node
                            // that command got. The lookup is by name in the factory, so it finds
                            // a parent only if such a node exists by now. This branch does not
                            // compare against aKeyName, so it runs in every menu's pass.
                            String aPhase3 = myCommands[aCurrentParentString[0]];
                            String[] aPhase3Strings = aPhase3.Split(new char[] { '|' });
                            String aPhase4 = aPhase3Strings[3];
                            String aPhase4End = aPhase4.Split(new char[] { ':' })[1];

                            aPhase4End = "sub_" + aPhase4End;

                            UIStructNode aParentNode = aUiFactory.GetUIStructNode(aPhase4End);

                            aNode = CreateNode(aParentNode, aCommand, aParent, ref aPrevNode, isSeparator, aImage, aToolTip, aShortCut);
                            aStructure.Nodes.Add(aNode);
                        }
                        // Separators get no command. The command object is looked up by the plain
                        // name, so every node with that name shares one object, including toolbar
                        // buttons later, and its settings come from the first definition.
                        if (aNode != null && !isSeparator)
                        {
                            CommandObject aCommandObject = aUiFactory.GetCommand(aParent);              
                            if (aCommandObject == null)
                            {
                                aCommandObject = aUiFactory.CreateCommand(aParent);
                                aCommandObject.Category = aCategory;
                                aCommandObject.OperationID = aOperationID;
                                aCommandObject.Parameter = aParameter;
                                aCommandObject.IsToggle = aToggle > 0 ? true : false;
                                aCommandObject.CommandBinding = aBindingInfo;
                            }

                            aNode.Command = aCommandObject;
                        }
                    }
                }
            }

            // The saved names are the keys Menu_1 to Menu_n, the same names given to the
            // structures above.
            thePrefCont.SetStringList("Menu", "Menus", "MenuNames", aMenuNames);
            thePrefCont.SetInt("Menu", "Menus", "MenuCount", aMenuNames.Count);
        }

        
        /// <summary>
        /// Creates a node with a container of the same name holding one display item. It attaches
        /// the node under theParent when one is given and appends it to the chain through
        /// thePrevNode, which is updated for the caller's next call. A separator reuses an existing
        /// item of that name or gets a new SeparatorItem; other entries always get a new MenuItem.
        /// The shortcut is kept on the container.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private UIStructNode CreateNode(UIStructNode theParent, string theName, string theText, ref UIStructNode thePrevNode, bool theIsSeparator, string theImageKey, string theToolTipText, string theShortCut)
        {
            UIFactory aFactory = UIFactory.Instance;

            UIStructNode aNode = aFactory.CreateUIStructNode(theName);
            
            if (theParent != null)
            {
                theParent.Children.Add(aNode);
                aNode.Parent = theParent;
            }
                
            if (thePrevNode != null)
            {
                thePrevNode.Next = aNode;
                aNode.Prev = thePrevNode;
            }

            thePrevNode = aNode;

            DisplayItemContainer aContainer = aFactory.CreateDisplayItemContainer(theName);
            aNode.DisplayItemContainer = aContainer;

            DisplayItem aItem = null;

            if (theIsSeparator)
            {
                if (aFactory.ContainsDisplayItem(theName))
                    aItem = aFactory.GetDisplayItem(theName);
                else
                {
                    SeparatorItem aSeparator = aFactory.CreateSeparatorItem(theName);
                    aItem = aSeparator;
                }
            }
            else
            {
                DisplayItem aExisting = aFactory.GetDisplayItem(theName);
                if (aExisting != null
                    && aExisting is MenuItem
                    && aExisting.Name == theName)
                {
                    // For example sub_Open becomes sub_Open_ followed by a new GUID; the rename
                    // comes after the node and container were created, so only the new MenuItem
                    // carries the suffix.
                    theName = theName + "_" + Guid.NewGuid();
                }

                MenuItem aNonSeperator = aFactory.CreateMenuItem(theName);
                aNonSeperator.Text = theText;

                aNonSeperator.ImageKey = theImageKey;
                aNonSeperator.ToolTipText = theToolTipText;

                aItem = aNonSeperator;
            }

            aContainer.MenuItems.Add(aItem);

            aContainer.ShortCut = theShortCut;

            return aNode;
        }

        /// <summary>
        /// Builds one structure for each of ToolStrip_1 to ToolStrip_n in order, so list position
        /// i-1 belongs to ToolStrip_i, which ConvertToolStrips relies on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected List<UICStructure> ConvertToolStripsToEmptyStructures()
        {
            int aToolstripCount = int.Parse(myCommands["ToolstripCount"]);

            List<int> aToolstripIndeces = new List<int>();

            for (int i = 1; i <= aToolstripCount; i++)
                aToolstripIndeces.Add(i);

            return ConvertToolStripsToEmptyStructures(aToolstripIndeces);
        }

        /// <summary>
        /// Returns field 1 of each ToolStrip_i value, the structure name, in index order, without
        /// creating structures.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected List<string> GetToolStripNames()
        {
            List<string> aToolstripNames = new List<string>();

            int aToolstripCount = int.Parse(myCommands["ToolstripCount"]);
            for (int i = 1; i <= aToolstripCount; i++)
            {
                string aKeyName = "ToolStrip_" + i;
                string aToolStrip = myCommands[aKeyName];
                string[] aCommandList = aToolStrip.Split(new char[] { '|' });
                string aStructureName = aCommandList[1];

                aToolstripNames.Add(aStructureName);
            }

            return aToolstripNames;
        }

        /// <summary>
        /// A ToolStrip_i value is window|name|dock position|visible, optionally followed by the
        /// index inside the dock and then X and Y, e.g. "Main|Standard|0|1|2|10|20". Only the
        /// layout is filled here; ConvertSingleToolStrip adds the nodes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected UICStructure ConvertToolStripToEmptyStructure(int theToolStripIndex)
        {
            string aKeyName = "ToolStrip_" + theToolStripIndex;
            string aToolStrip = myCommands[aKeyName];
            string[] aCommandList = aToolStrip.Split(new char[] { '|' });
            string aSubParent = aCommandList[0];
            string aStructureName = aCommandList[1];
            int aIndex = int.Parse(aCommandList[2]);
            // Any number above zero means visible; "0" hides the toolbar, and a non-number throws.
            bool aVisible = int.Parse(aCommandList[3]) > 0;
            int aIndexInsideDock = -1;
            int aPositionX = 0, aPositionY = 0;

            if (aCommandList.Length > 4)
                aIndexInsideDock = int.Parse(aCommandList[4]);

            // With exactly six fields the index inside the dock is read but the position stays
            // 0,0; X and Y are read only when both are present.
            if (aCommandList.Length > 6)
            {
                aPositionX = int.Parse(aCommandList[5]);
                aPositionY = int.Parse(aCommandList[6]);
            }

            UIToolbarLayout aToolbarLayout = new UIToolbarLayout();
            aToolbarLayout.ParentWindowName = aSubParent;
            aToolbarLayout.Visible = aVisible;
            aToolbarLayout.DockingPosition = aIndex;
            aToolbarLayout.IndexInsideDock = aIndexInsideDock;
            aToolbarLayout.PosX = aPositionX;
            aToolbarLayout.PosY = aPositionY;

            UICStructure aUICStructure = UIFactory.Instance.CreateUICStructure(aStructureName);
            aUICStructure.Layout = aToolbarLayout;

            return aUICStructure;
        }

        /// <summary>
        /// Structures come back in the order of the given indices, which callers use to pair each
        /// structure with its index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected List<UICStructure> ConvertToolStripsToEmptyStructures(List<int> theToolStripIndeces)
        {
            List<UICStructure> aStructures = new List<UICStructure>();

            foreach (int aToolstripIndex in theToolStripIndeces)
            {
                UICStructure aStructure = ConvertToolStripToEmptyStructure(aToolstripIndex);
                aStructures.Add(aStructure);
            }

            return aStructures;
        }

        /// <summary>
        /// Returns the Command_i entries whose menu reference or toolbar placement has a first
        /// colon element equal to the filter, e.g. "ToolStrip_2" matches "…|ToolStrip_2:4|…". A
        /// null filter disables its test, so two nulls give an empty result. Assigning through the
        /// indexer lets a command that matches both filters appear once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Dictionary<string, string> FilterCommands(string theMenuFilter, string theToolstripFilter)
        {
            Dictionary<string, string> aFilteredCommands = new Dictionary<string,string>();

            int aCommandCount = int.Parse(myCommands["CommandCount"]);
            for (int i = 1; i <= aCommandCount; i++)
            {
                string aKey = "Command_" + i;
                if (myCommands.ContainsKey(aKey))
                {
                    string aValue = myCommands[aKey];
                    string[] aCommandList = aValue.Split(new char[] { '|' });
                    string[] aMenuCommandPath = aCommandList[0].Split(new char[] { ':' });
                    string[] aToolBarCommandPath = aCommandList[1].Split(new char[] { ':' });

                    if (theMenuFilter != null && aMenuCommandPath.Length > 0 && aMenuCommandPath[0] == theMenuFilter)
                        aFilteredCommands[aKey] = aValue;

                    if (theToolstripFilter != null && aToolBarCommandPath.Length > 0 && aToolBarCommandPath[0] == theToolstripFilter)
                        aFilteredCommands[aKey] = aValue;
                }
            }

            return aFilteredCommands;
        }

        /// <summary>
        /// Fills one toolbar structure: each matching command yields one node per placement on this
        /// toolbar, and the nodes are linked in order of position with the lowest as RootNode. A
        /// button reuses its command's sub_ container from menu conversion when that container has
        /// menu items, so menu and toolbar entries then share one container and one command object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void ConvertSingleToolStrip(int theToolStripIndex, UICStructure theStructure)
        {
            UIFactory aUiFactory = UIFactory.Instance;

            string aFilterPath = "ToolStrip_" + theToolStripIndex;
            Dictionary<string, string> We_found_the_places_of_our_toolstrip_positions = FilterCommands(null, aFilterPath);

            SortedDictionary<int, UIStructNode> aSortedNodes = new SortedDictionary<int, UIStructNode>();

            foreach (String theValue in We_found_the_places_of_our_toolstrip_positions.Values)
            {
                string[] aCommandSections = theValue.Split(new char[] { '|' });
                string[] aToolBarSections = aCommandSections[1].Split(new char[] { ':' });

                // Placements come in name/position pairs such as ToolStrip_1:3:ToolStrip_2:1; an
                // odd element count skips the whole command.
                if (aToolBarSections == null || aToolBarSections.Length == 0 || (aToolBarSections.Length % 2) != 0)
                    continue;

                // Only the first pair is checked against this toolstrip by the filter, so each
                // pair is checked again here and pairs that name other toolstrips are skipped.
                for (int idx = 0; idx < aToolBarSections.Length; idx += 2)
                {
                    // The text after the first underscore is the toolbar number, so ToolStrip_12
                    // gives "12".
                    string group = aToolBarSections[idx].Substring(aToolBarSections[idx].IndexOf('_') + 1);
                    if (group != theToolStripIndex.ToString())
                        continue;
                    string posString = aToolBarSections[idx + 1];
                    // Positions are 1-based in the data and stored 0-based, so position 3 becomes
                    // key 2.
                    int aPosition = int.Parse(posString) - 1;

                    bool isSeparator = false;
                    string[] aMainSectionCommands = aCommandSections[3].Split(new char[] { ':' });

                    if (aMainSectionCommands.Length == 1 && aMainSectionCommands[0] == "separator")
                    {
                        isSeparator = true;
                    }

                    string aName = null;
                    string aText = null;
                    string aCommand = null;
                    string aTooltip = null;
                    string aImage = null;

                    string aShortCut = null;

                    int aBindingInfo = 0;
                    int aToggle = 0;
                    string aParameter = null;
                    string aCategory = null;
                    int aCategoryIndex = -1;

                    // Toolbar entries read the same colon fields as menu commands; the operation
                    // id is parsed further down, and only when a new command object is created.
                    if (!isSeparator)
                    {
                        aCommand = aMainSectionCommands[1];
                        aName = aCommand;
                        aText = aCommand;
                        aTooltip = aMainSectionCommands[3];
                        aShortCut = aMainSectionCommands[4];

                        aBindingInfo = 0;
                        if (!int.TryParse(aMainSectionCommands[5], out aBindingInfo))
                            throw new Exception("Couldn't parse bindinginfo!");
                        aToggle = 0;
                        if (!int.TryParse(aMainSectionCommands[6], out aToggle))
                            throw new Exception("Couldn't parse toggle!");
                        aParameter = aMainSectionCommands[7];

                        aImage = aCommandSections[2];

                        aCategory = null;
                        aCategoryIndex = -1;
                        if (Int32.TryParse(aMainSectionCommands[2], out aCategoryIndex) && aCategoryIndex >= 0 && aCategoryIndex < myCategories.Count)
                            aCategory = myCategories[aCategoryIndex];

                        // Buttons are named tbi_ plus the command; separators get tbi_sep_, the
                        // toolbar number and a GUID, so each separator is distinct.
                        aName = "tbi_" + aName;
                    }
                    else
                        aName = ("tbi_sep_" + theToolStripIndex + "_" + Guid.NewGuid()).ToString();

                    // A name already used by a node gets a GUID suffix, e.g. the same command on
                    // two toolbars or twice on one, so each placement has its own node.
                    if (aUiFactory.ContainsUIStructNode(aName))
                        aName = aName + "_" + Guid.NewGuid();

                    UIStructNode aNode = aUiFactory.CreateUIStructNode(aName);

                    theStructure.Nodes.Add(aNode);

                    // When two entries claim the same position, only the first is linked into the
                    // chain; the other stays in Nodes without links.
                    if (!aSortedNodes.ContainsKey(aPosition))
                        aSortedNodes[aPosition] = aNode;

                    DisplayItemContainer aContainer = null;

                    if (aCommand != null)
                        aContainer = aUiFactory.GetDisplayItemContainer("sub_" + aCommand);

                    // A separator, or a command whose menu container is missing or empty, gets a
                    // new container named after the node.
                    if (aContainer == null || aContainer.MenuItems.Count == 0)
                        aContainer = aUiFactory.CreateDisplayItemContainer(aName);

                    aNode.DisplayItemContainer = aContainer;

                    // On a reused menu container this overwrites the shortcut set during menu
                    // conversion with the toolbar value.
                    aContainer.ShortCut = aShortCut;
                    
                    DisplayItem aItem = null;

                    // An existing item is reused only when it is not a MenuItem and matches in
                    // text, image and tooltip; otherwise a new one is created below.
                    if (aUiFactory.ContainsDisplayItem(aName))
                    {
                        DisplayItem aExistingItem = aUiFactory.GetDisplayItem(aName);

                        if (!(aExistingItem is MenuItem)
                             && aExistingItem.Text == aText
                             && aExistingItem.ImageKey == aImage
                             && aExistingItem.ToolTipText == aTooltip)
                        {
                            aItem = aExistingItem;
                        }
                    }

                    if (aItem == null)
                    {
                        if (isSeparator)
                        {
                            aItem = aUiFactory.CreateSeparatorItem(aName);
                        }
                        else
                        {
                            ToolbarButtonItem aNonSeparator = aUiFactory.CreateToolbarButtonItem(aName);
                            aNonSeparator.Text = aText;
                            aNonSeparator.ImageKey = aImage;
                            aNonSeparator.ToolTipText = aTooltip;
                            aItem = aNonSeparator;
                        }
                    }

                    // Clearing leaves exactly one toolbar item in the container, so in a shared
                    // container the last placement processed wins.
                    aContainer.ToolbarItems.Clear();
                    aContainer.ToolbarItems.Add(aItem);

                    // A command with no menu item yet gets one named by the plain command, reusing
                    // an existing display item of that name, so the container also offers a menu
                    // entry.
                    if (!isSeparator && aContainer.MenuItems.Count == 0)
                    {
                        DisplayItem displayItem = aUiFactory.GetDisplayItem(aCommand);
                        if (displayItem == null)
                        {
                            var nonSeperator2 = aUiFactory.CreateMenuItem(aCommand);
                            nonSeperator2.Text = aText;
                            nonSeperator2.ImageKey = aImage;
                            nonSeperator2.ToolTipText = aTooltip;
                            displayItem = nonSeperator2;
                        }

                        aContainer.MenuItems.Add(displayItem);
                    }

                    if (aNode != null && !isSeparator)
                    {
                        // This is the same by-name lookup as in menu conversion, so a command
                        // already defined in a menu keeps its menu-time settings.
                        CommandObject aCommandObject = aUiFactory.GetCommand(aCommand);

                        if (aCommandObject == null)
                        {
                            int OperationID = int.Parse(aMainSectionCommands[0]);

                            aCommandObject = aUiFactory.CreateCommand(aCommand);
                            aCommandObject.Category = aCategory;
                            aCommandObject.OperationID = OperationID;
                            aCommandObject.Parameter = aParameter;
                            aCommandObject.IsToggle = aToggle > 0 ? true : false;
                            aCommandObject.CommandBinding = aBindingInfo;
                        }

                        aNode.Command = aCommandObject;
                    }
                }
            }

            {
                // SortedDictionary enumerates keys in ascending order, so positions 0, 2 and 5 are
                // chained in that order, whatever order the commands came in.
                UIStructNode aPrevNode = null;

                foreach (int aPos in aSortedNodes.Keys)
                {
                    UIStructNode aCurrentNode = aSortedNodes[aPos];

                    if (aPrevNode != null)
                    {
                        aPrevNode.Next = aCurrentNode;
                        aCurrentNode.Prev = aPrevNode;
                    }
                    else
                        theStructure.RootNode = aCurrentNode;

                    aPrevNode = aCurrentNode;
                }
            }
        }

        /// <summary>
        /// Converts every ToolStrip_i, then saves the structure names, taken from field 1 of each
        /// value, together with their count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void ConvertToolStrips(PreferencesController thePrefCont)
        {
            UIFactory aUiFactory = UIFactory.Instance;

            List<UICStructure> aEmptyStructures = ConvertToolStripsToEmptyStructures();

            // i starts at 1 to match the ToolStrip_i numbering while the list is 0-based.
            for (int i = 1; i <= aEmptyStructures.Count; i++)
                ConvertSingleToolStrip(i, aEmptyStructures[i - 1]);

            List<string> aToolbarNames = new List<string>();

            foreach (UICStructure aStructure in aEmptyStructures)
                aToolbarNames.Add(aStructure.Name);

            thePrefCont.SetStringList("Menu", "Toolbars", "ToolbarNames", aToolbarNames);
            thePrefCont.SetInt("Menu", "Toolbars", "ToolbarCount", aToolbarNames.Count);
        }

        /// <summary>
        /// Walks every node in the factory and gathers the nodes, their distinct containers, the
        /// display items of those containers and the distinct commands. It writes them to thePath
        /// as a Templates document with the sections UIStructNodes, DisplayItemContainers,
        /// DisplayItems and Commands, in that order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateTemplates(string thePath)
        {
            UIFactory aUiFactory = UIFactory.Instance;

            UIStructNodeList aNodes = new UIStructNodeList();

            int aStructureCount = aUiFactory.GetUIStructNodeCount();

            for (int i = 0; i < aStructureCount; i++)
            {
                UIStructNode aReferenceNode = aUiFactory.GetUIStructNode(i);
                UIStructNode aSecondaryNode = null;

                // search second node
                if (!aReferenceNode.Name.StartsWith("sep") && !aReferenceNode.Name.StartsWith("tbi_sep"))
                {
                    if (aReferenceNode.Name.StartsWith("tbi_"))
                        aSecondaryNode = aUiFactory.GetUIStructNode(aReferenceNode.Name.Substring("tbi_".Length));
                    else
                        aSecondaryNode = aUiFactory.GetUIStructNode("tbi_" + aReferenceNode.Name);
                }
                if (aReferenceNode != null)
                    aNodes.Add(aReferenceNode);

                if (aSecondaryNode != null)
                {
                    // A partner is added only when it uses a different container or command, since
                    // one sharing both would add nothing new to the template.
                    if (!ReferenceEquals(aReferenceNode.DisplayItemContainer, aSecondaryNode.DisplayItemContainer)
                        || !ReferenceEquals(aReferenceNode.Command, aSecondaryNode.Command))
                    {
                        aNodes.Add(aSecondaryNode);
                    }
                }
            }

            NamedObjectList<DisplayItemContainer> aContainers = new NamedObjectList<DisplayItemContainer>();

            foreach (UIStructNode aNode in aNodes)
            {
                // Containers, display items and commands are each added once, checked both by
                // object and by name, so the first one seen with a name is kept.
                if (!aContainers.Contains(aNode.DisplayItemContainer)
                    && !aContainers.Contains(aNode.DisplayItemContainer.Name))
                {
                    aContainers.Add(aNode.DisplayItemContainer);
                }
            }

            {
                DisplayItemList aDisplayItems = new DisplayItemList();

                foreach (DisplayItemContainer aContainer in aContainers)
                {
                    foreach (DisplayItem aDisplayItem in aContainer.MenuItems)
                    {
                        if (!aDisplayItems.Contains(aDisplayItem)
                            && !aDisplayItems.Contains(aDisplayItem.Name))
                        {
                            aDisplayItems.Add(aDisplayItem);
                        }
                    }
                    foreach (DisplayItem aDisplayItem in aContainer.ToolbarItems)
                    {
                        if (!aDisplayItems.Contains(aDisplayItem)
                            && !aDisplayItems.Contains(aDisplayItem.Name))
                        {
                            aDisplayItems.Add(aDisplayItem);
                        }
                    }
                }

                NamedObjectList<CommandObject> aCommands = new NamedObjectList<CommandObject>();

                foreach (UIStructNode aNode in aNodes)
                {
                    if (aNode.Command != null
                        && !aCommands.Contains(aNode.Command)
                        && !aCommands.Contains(aNode.Name))
                    {
                        aCommands.Add(aNode.Command);
                    }
                }

                {
                    XmlDocument xDoc = new XmlDocument();

                    XmlElement theRootElement = xDoc.CreateElement("Templates");
                    xDoc.AppendChild(theRootElement);

                    {
                        XmlElement aNodesElement = XmlSerializable.AddChild(theRootElement, "UIStructNodes");
                        foreach (var node in aNodes)
                        {
                            // The copy has its Parent, Prev, Next and Children cleared, so each
                            // template node is written without links to other nodes.
                            UIStructNode anObjectToAdd = (UIStructNode)node.Clone();

                            anObjectToAdd.Parent = null;
                            anObjectToAdd.Prev = null;
                            anObjectToAdd.Next = null;
                            anObjectToAdd.Children.Clear();
                            aNodesElement.AppendChild(anObjectToAdd.ToXml(xDoc));
                        }
                        {
                            XmlElement aItemContainersElement = XmlSerializable.AddChild(theRootElement, "DisplayItemContainers");
                            foreach (DisplayItemContainer aContainer in aContainers)
                                aItemContainersElement.AppendChild(aContainer.ToXml(xDoc));

                            {
                                XmlElement aDisplayItemsElement = XmlSerializable.AddChild(theRootElement, "DisplayItems");
                                foreach (DisplayItem aItem in aDisplayItems)
                                    aDisplayItemsElement.AppendChild(aItem.ToXml(xDoc));

                                {
                                    XmlElement aCommandsElement = XmlSerializable.AddChild(theRootElement, "Commands");
                                    foreach (CommandObject aCommand in aCommands)
                                        aCommandsElement.AppendChild(aCommand.ToXml(xDoc));

                                    xDoc.Save(thePath);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the full conversion from the XML export. The factory is cleared, the rows are
        /// loaded, categories are split, and menus and then toolbars are converted. The factory is
        /// then serialized into MenuNode, templates are written, and the factory is cleared again.
        /// GetCategories needs UICustomizationCategories from the import, and toolbars need the
        /// containers and commands built for menus, so the order must stay.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConvertOldMdb(String theMdbXmlFile, PreferencesController thePrefCont, string theTemplateFile)
        {
            UIFactory aUiFactory = UIFactory.Instance;

            aUiFactory.Clear();

            this.ImportOldMdbXml(theMdbXmlFile);

            GetCategories();

            this.ConvertMenus(thePrefCont);

            this.ConvertToolStrips(thePrefCont);

            thePrefCont.MenuNode = aUiFactory.Serialize();

            thePrefCont.SynchronizeToTransientValues(false);

            CreateTemplates(theTemplateFile);

            aUiFactory.Clear();
        }

        /// <summary>
        /// Adds only the listed toolbars to whatever the factory already holds, without clearing it
        /// or converting menus first, so buttons find menu containers and commands only if they are
        /// already in the factory. Toolbar names already in the preferences are kept and new ones
        /// are appended without duplicates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConvertToolstripsFromOldMdb(List<int> theToolStripIndeces, String theMdbXmlFile, PreferencesController thePrefCont, string theTemplateFile)
        {
            UIFactory aUiFactory = UIFactory.Instance;

            this.ImportOldMdbXml(theMdbXmlFile);

            GetCategories();

            List<UICStructure> aEmptyStructures = ConvertToolStripsToEmptyStructures(theToolStripIndeces);

            int aCounter = 0;
            foreach (UICStructure aEmptyStructure in aEmptyStructures)
            {
                // theToolStripIndeces[aCounter] pairs each structure with the index it was built
                // from, since the structures come back in the list's order.
                ConvertSingleToolStrip(theToolStripIndeces[aCounter], aEmptyStructure);
                aCounter++;
            }

            {
                List<string> aToolbarNames = null;

                thePrefCont.GetStringList("Menu", "Toolbars", "ToolbarNames", out aToolbarNames);

                foreach (UICStructure aStructure in aEmptyStructures)
                    if (!aToolbarNames.Contains(aStructure.Name))
                        aToolbarNames.Add(aStructure.Name);

                thePrefCont.SetStringList("Menu", "Toolbars", "ToolbarNames", aToolbarNames);
                thePrefCont.SetInt("Menu", "Toolbars", "ToolbarCount", aToolbarNames.Count);
                thePrefCont.MenuNode = aUiFactory.Serialize();
                thePrefCont.SynchronizeToTransientValues(false);
                CreateTemplates(theTemplateFile);
            }
        }

        /// <summary>
        /// Rebuilds the same map from the UserOnly preference entries. The three counts come from
        /// the UICustomization section, and each Menu_i, Command_j and ToolStrip_k comes from the
        /// CustomValue entry of its own section, matching how the XML import keys CustomValue rows
        /// by group. The same conversion steps as ConvertOldMdb then run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConvertOldXml(PreferencesController thePrefCont, string theTemplateFile)
        {
            UIFactory aUiFactory = UIFactory.Instance;

            aUiFactory.Clear();

            myCommands.Clear();

            int aMenuCount = 0;
            thePrefCont.GetInt("UserOnly", "UICustomization", "MenuCount", out aMenuCount);
            // Counts are stored as strings because the conversion methods read them back with
            // int.Parse.
            myCommands["MenuCount"] = aMenuCount.ToString();

            int aCommandCount = 0;
            thePrefCont.GetInt("UserOnly", "UICustomization", "CommandCount", out aCommandCount);
            myCommands["CommandCount"] = aCommandCount.ToString();

            int aToolstripCount = 0;
            thePrefCont.GetInt("UserOnly", "UICustomization", "ToolstripCount", out aToolstripCount);
            myCommands["ToolstripCount"] = aToolstripCount.ToString();
            
            for (int i = 1; i <= aCommandCount; i++)
            {
                string aKeyName = "Command_" + i;
                string aCustomValue = null;
                thePrefCont.GetString("UserOnly", aKeyName, "CustomValue", out aCustomValue);
                if (!myCommands.ContainsKey(aKeyName))
                    myCommands.Add(aKeyName, aCustomValue);
            }

            for (int i = 1; i <= aMenuCount; i++)
            {
                string aKeyName = "Menu_" + i;
                string aCustomValue = null;
                thePrefCont.GetString("UserOnly", aKeyName, "CustomValue", out aCustomValue);
                if (!myCommands.ContainsKey(aKeyName))
                    myCommands.Add(aKeyName, aCustomValue);
            }

            for (int i = 1; i <= aToolstripCount; i++)
            {
                string aKeyName = "ToolStrip_" + i;
                string aCustomValue = null;
                thePrefCont.GetString("UserOnly", aKeyName, "CustomValue", out aCustomValue);
                if (!myCommands.ContainsKey(aKeyName))
                    myCommands.Add(aKeyName, aCustomValue);
            }

            // Cleared first because GetCategories appends; Add below cannot collide because
            // myCommands was cleared above.
            myCategories.Clear();
            string aCategories = null;
            thePrefCont.GetString("UserOnly", "UICustomization", "UICustomizationCategories", out aCategories);
            myCommands.Add("UICustomizationCategories", aCategories);

            GetCategories();

            this.ConvertMenus(thePrefCont);

            this.ConvertToolStrips(thePrefCont);

            thePrefCont.MenuNode = aUiFactory.Serialize();

            thePrefCont.SynchronizeToTransientValues(false);

            CreateTemplates(theTemplateFile);

            aUiFactory.Clear();
        }
    }
}
