/*
 * Checks the rule code that needs no scene: Parser's string splitting and script-kind lookup,
 * Bag's merging and removal against its Capacity, and Equipment's slot swapping. Each test builds
 * its own Bag or Equipment, so nothing carries between them.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// The rules under the jobs: the parser's, the bag's and the equipment's.
public class RuleTests
{
    static BaseItem Item(string name, int count)
    {
        // Builds a BaseItem with only a name and a count, the two fields the bag tests read.
        return new BaseItem { itemName = name, itemNum = count };
    }

    [Fact]
    public void GetParaSplitsOutsideQuotesAndEmptiesBecomeNull()
    {
        // Commas split fields only outside quotes, surrounding quotes are stripped with \" turned
        // into a quote, and the empty field between two commas becomes null.
        Assert.Equal(new[] { "dialog", "a, b", null, "say \"hi\"" }, Parser.GetPara("dialog,\"a, b\",,\"say \\\"hi\\\"\""));
        Assert.Null(Parser.GetPara(null));
        Assert.Null(Parser.StringNormalized(null));
        Assert.Equal("x \"y\"", Parser.StringNormalized("  \"x \\\"y\\\"\" "));
    }

    [Fact]
    public void GetDialogTextSplitsLinesAndScriptKindsNameEmptyAndUnknown()
    {
        // Lines split on |, each trimmed and unquoted, and the empty text after the last | becomes
        // null. ToScriptKind trims spaces, maps whitespace such as \r to Empty and an unknown word
        // such as say to None; GetScriptKind reads the kind from the first field.
        Assert.Equal(new[] { "one", "two", null }, Parser.GetDialogText(" one | \"two\" |"));
        Assert.Equal(Parser.ScriptKind.dialog, Parser.ToScriptKind(" dialog "));
        Assert.Equal(Parser.ScriptKind.Empty, Parser.ToScriptKind("\r"));
        Assert.Equal(Parser.ScriptKind.None, Parser.ToScriptKind("say"));
        Assert.Equal(Parser.ScriptKind.profile, Parser.GetScriptKind("profile,a,,FAST"));
    }

    [Fact]
    public void BagMergesByNameUpToCapacityAndRemovesWholeOrPart()
    {
        // Capacity 2 limits distinct names, not total count: c is refused, yet 3 more of a merge
        // into a count of 4.
        var bag = new Bag { Capacity = 2 };
        Assert.True(bag.Add(Item("a", 1)) && bag.Add(Item("b", 1)));
        Assert.False(bag.Add(Item("c", 1)));
        Assert.True(bag.Add(Item("a", 3)));
        Assert.Equal(new[] { ("a", 4), ("b", 1) }, bag.itemList.Select(item => (item.itemName, item.itemNum)));
        // Removing 2 of b when only 1 exists fails and a missing name fails; removing 3 of 4
        // leaves one a, and removing b without a count takes the whole entry.
        Assert.False(bag.Remove(Item("b", 1), 2));
        Assert.False(bag.Remove(Item("c", 1)));
        Assert.True(bag.Remove(Item("a", 1), 3));
        Assert.True(bag.Remove(Item("b", 1)));
        Assert.Equal(new[] { ("a", 1) }, bag.itemList.Select(item => (item.itemName, item.itemNum)));
        bag.Add(Item("b", 5));
        Assert.True(bag.RemoveAll(new List<BaseItem> { Item("a", 1) }));
        Assert.Equal(new[] { "b" }, bag.itemList.Select(item => item.itemName));
    }

    [Fact]
    public void EquipmentSlotsHoldClonesAndGiveBackTheFormerItem()
    {
        var equipment = new Equipment();
        BaseItem sword = Item("sword", 1), axe = Item("axe", 1);
        // Equip stores a clone rather than the passed item and returns the previous occupant, or
        // null for an empty slot such as Boots; Unequip returns the item and empties the slot.
        Assert.Null(equipment.Equip("Arms", sword));
        Assert.NotSame(sword, equipment.Arms);
        BaseItem former = equipment.Equip("Arms", axe);
        Assert.Equal("sword", former.itemName);
        Assert.NotSame(equipment.Arms, former);
        Assert.Null(equipment.Equip("Boots", sword));
        Assert.Equal("axe", equipment.Unequip("Arms").itemName);
        Assert.Null(equipment.Arms);
        equipment.Equip("Flashlight", sword);
        Assert.Equal(("sword", null), (equipment.Flashlight.itemName, equipment.Armor));
    }
}
