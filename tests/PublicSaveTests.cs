/*
 * xUnit tests that pin PublicSave's behaviour through its public calls, and through reflection
 * where fields or attributes are private. Every test except the first builds its own PublicSave.
 * The first sets the shared static Instance and then runs the reset it finds by attribute. Bag
 * slots and the password asset are checked the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Undying;
using Undying.Item;
using UnityEngine;
using Xunit;

public class PublicSaveTests
{
    [Fact]
    public void PlayStartResetClearsInstanceThroughItsAttribute()
    {
        PublicSave.Instance = new PublicSave();
        // Single throws unless exactly one public static method has the SubsystemRegistration
        // attribute, so a second reset or a changed load type fails the test here.
        var reload = typeof(PublicSave).GetMethods(BindingFlags.Public | BindingFlags.Static)
            .Single(m => m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()?.loadType
                         == RuntimeInitializeLoadType.SubsystemRegistration);

        reload.Invoke(null, null);

        Assert.Null(PublicSave.Instance);
    }

    [Fact]
    public void CraftedRecipesCountEachIdOnceAndIgnoreEmptyIds()
    {
        var save = new PublicSave();
        save.RecordCraftFoodType("soup");
        save.RecordCraftFoodType("soup");
        // Empty and null ids must not count, and the repeated soup counts once, which gives the
        // expected total of 2.
        save.RecordCraftFoodType("");
        save.RecordCraftFoodType(null);
        save.RecordCraftFoodType("stew");

        Assert.Equal(2, save.GetCraftedFoodTypeCount());
        Assert.True(save.CheckTheFoodHasBeenCrafted("stew"));
        Assert.False(save.CheckTheFoodHasBeenCrafted("pie"));
    }

    [Fact]
    public void NullListsFromAnOlderSaveAreMadeAnew()
    {
        // The null lists stand for ones missing from an older save, and each call must rebuild the
        // list rather than throw.
        var save = new PublicSave { hasCraftedFoodTypes = null, tutorialsShown = null };
        Assert.Equal(0, save.GetCraftedFoodTypeCount());
        // The list is nulled again so that each method meets a missing list, not one rebuilt by
        // the call before.
        save.hasCraftedFoodTypes = null;
        Assert.False(save.CheckTheFoodHasBeenCrafted("soup"));
        save.hasCraftedFoodTypes = null;
        save.RecordCraftFoodType("soup");
        Assert.Equal(1, save.GetCraftedFoodTypeCount());

        save.AddReviewToturial("move");
        Assert.Equal(new[] { "move" }, save.tutorialsShown);
    }

    [Fact]
    public void TutorialsAreRecordedOnce()
    {
        var save = new PublicSave();
        save.AddReviewToturial("move");
        save.AddReviewToturial("move");
        save.AddReviewToturial("craft");

        Assert.Equal(new[] { "move", "craft" }, save.tutorialsShown);
    }

    [Fact]
    public void TwitchDropRewardsKeepTheirOwnListAndRepeatIds()
    {
        var save = new PublicSave();
        var items = new List<ItemInfo> { new ItemInfo { itemId = "a", count = 1 } };
        save.AddTwitchDropRewards("drop", items);
        save.AddTwitchDropRewards("drop", items);
        // The stored items must survive this clear, so the save keeps its own list, and the
        // repeated id still yields two entries.
        items.Clear();

        Assert.Equal(2, save.twitchDropRewards.Count);
        Assert.Single(save.twitchDropRewards[0].items);
    }

    [Fact]
    public void ChangingTwitchDropRewardsFollowsTheCommentsExample()
    {
        var save = new PublicSave();
        var a = new ItemInfo { itemId = "a", count = 3, endurance = 0.5f };
        save.AddTwitchDropRewards("drop", new List<ItemInfo> { a, new ItemInfo { itemId = "b", count = 2, endurance = 0.7f } });
        var data = save.twitchDropRewards[0];

        // Here b goes from 2 to 5 and keeps endurance 0.7, while a stays the same object.
        save.ChangeTwitchDropRewards(data, "b", 5);
        Assert.Same(a, data.items[0]);
        Assert.Equal(("b", 5, 0.7f), (data.items[1].itemId, data.items[1].count, data.items[1].endurance));

        // A count of 0 drops b from the list.
        save.ChangeTwitchDropRewards(data, "b", 0);
        Assert.Equal(new[] { "a" }, data.items.Select(i => i.itemId));

        // With a gone, no items remain, and the test expects the whole reward entry to go.
        save.ChangeTwitchDropRewards(data, "a", 0);
        Assert.Empty(save.twitchDropRewards);
    }

    [Fact]
    public void AllEndingsAreAchievedOnlyWhenEveryEndingIsRecorded()
    {
        var save = new PublicSave();
        Assert.False(save.AllEndingAchieved);

        var endings = (EndingType[])Enum.GetValues(typeof(EndingType));
        // Each ending except the first is added twice, so duplicates are tried before the set is
        // complete.
        foreach (var ending in endings.Skip(1))
        {
            save.AddEndingAchieved(ending);
            save.AddEndingAchieved(ending);
        }
        Assert.False(save.AllEndingAchieved);

        save.AddEndingAchieved(endings[0]);
        Assert.True(save.AllEndingAchieved);

        // The private list must hold one entry per enum value despite the repeats, and a null list
        // must read as false rather than throw.
        var endingAchieved = typeof(PublicSave).GetField("endingAchieved", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Equal(endings.Length, ((List<EndingType>)endingAchieved.GetValue(save)).Count);
        endingAchieved.SetValue(save, null);
        Assert.False(save.AllEndingAchieved);
    }

    [Fact]
    public void BagsGetExactlyTheSlotsAskedFor()
    {
        var bag = new RTD_Bag(3);
        Assert.Equal(3, bag._slots.Count);
        Assert.All(bag._slots, slot => Assert.True(slot._itemId == null && slot.item == null && slot._itemCount == 0));

        // A negative size gives no slots instead of throwing.
        Assert.Empty(new RTD_Bag(-1)._slots);
    }

    [Fact]
    public void PasswordsAreACopyOfTheAssetsArray()
    {
        var asset = new DevSaveData_Password();
        var stored = new[] { new RTD_Password(), new RTD_Password() };
        typeof(DevSaveData_Password).GetField("_Passwords", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(asset, stored);

        var first = stored[0];

        var passwords = asset.GetPasswords();
        Assert.Equal(stored, passwords);
        // Overwriting an element of the returned array must not reach the asset, so each call has
        // to hand out a separate array.
        passwords[0] = null;

        Assert.Same(first, asset.GetPasswords()[0]);
    }
}
