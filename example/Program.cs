// Plays the Unity engine's part: runs the save assembly's [RuntimeInitializeOnLoadMethod] methods at
// play start, creates the global save, then calls each of its jobs as the game's scripts would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Undying;
using Undying.Item;
using UnityEngine;

// Reflection gathers every static method, public or not, in the save assembly that carries
// RuntimeInitializeOnLoadMethodAttribute, whatever its load type. The global save is created only
// after these have run, because the play-start reset clears Instance and would otherwise undo it.
// Each later call then works on that one shared object and prints what changed.
var initMethods = typeof(PublicSave).Assembly.GetTypes()
    .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
    .Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
    .ToList();
foreach (var method in initMethods)
{
    // A null target and null arguments fit only static methods without parameters; a method that
    // takes parameters would make Invoke throw.
    method.Invoke(null, null);
}
Console.WriteLine($"Play start: ran {string.Join(", ", initMethods.Select(m => m.DeclaringType.Name + "." + m.Name))}; Instance is null: {PublicSave.Instance == null}");

PublicSave.Instance = new PublicSave();
var save = PublicSave.Instance;

save.RecordCraftFoodType("soup");
save.RecordCraftFoodType("stew");
Console.WriteLine($"Crafted recipes: {save.GetCraftedFoodTypeCount()}");

save.AddReviewToturial("move");
Console.WriteLine($"Tutorials shown: {string.Join(", ", save.tutorialsShown)}");

save.AddTwitchDropRewards("drop-1", new List<ItemInfo>
{
    new ItemInfo { itemId = "apple", count = 3, endurance = 1f },
    new ItemInfo { itemId = "knife", count = 1, endurance = 0.5f }
});
var drop = save.twitchDropRewards[0];
save.ChangeTwitchDropRewards(drop, "apple", 5);
Console.WriteLine($"Twitch drop {drop.benefitId}: {string.Join(", ", drop.items.Select(i => $"{i.itemId} x{i.count}"))}");

// Only Escape is recorded, so with Survive still missing this prints False.
save.AddEndingAchieved(EndingType.Escape);
Console.WriteLine($"All endings achieved: {save.AllEndingAchieved}");

var bag = new RTD_Bag(4);
Console.WriteLine($"Bag slots: {bag._slots.Count}");
