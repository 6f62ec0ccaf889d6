/*
 * Holds the game-wide save data behind a static Instance, which is reset to null when Unity
 * registers subsystems, so each run starts with no save until something assigns one. Its helpers
 * replace any null list before reading or writing it. The lists of crafted foods, shown tutorials
 * and endings never hold a duplicate. Redeemed drop rewards are stored as copies whose item counts
 * can later be rewritten or removed. The Undying namespace adds serializable member, bag and slot
 * records, plus ScriptableObject assets created from the asset menu that hold member and password
 * arrays.
 */
using Undying.Achievement;
using System;
using System.Collections.Generic;
using System.Linq;
using SimpleBlackboard;
using Undying;
using UnityEngine;
using UnityEngine.SceneManagement;
using Undying.Item;


/*存档分两部分，一部分是存本地数据， 一部分是全局数据*/
[System.Serializable]
public class PublicSave
{
    #region 全局存档的常用方法， Reload方法必须存在， Instance也是必要的
    [UnityEngine.RuntimeInitializeOnLoadMethod(UnityEngine.RuntimeInitializeLoadType.SubsystemRegistration)]
    public static void Reload()
    {
        // SubsystemRegistration runs before the first scene loads, so clearing here stops a save
        // from an earlier play session from carrying over when the static state is not reloaded.
        Instance = null;
    }

    public static PublicSave Instance { get; set; }

    #endregion
    #region 全局的存档数据， 只要不是和账号相关的， 所有存长数据都写在这里
    
    public int serializedVersion;
    public int highScore_RabbitApocalyse = 0;
    public int highScore_SuperBombFarmer = 0;
    public int highScore_GunRabbit = 0;

    public string headSetId;
    public int skillPt = 0;
    public bool endlessModeUnlocked = false;
    /// <summary>
    /// 留一条本地评论
    /// </summary>
    public string localComment;
    /// <summary>
    /// 留言的语言
    /// </summary>
    public string localCommentLanguage;
    /// <summary>
    /// 留言的时间
    /// </summary>
    public DateTime lastCommentTime;
    public AchievementRecordLibrary achievementRecordLibrary = new AchievementRecordLibrary();
    public Blackboard blackboard = new Blackboard();
    public List<EndlessModeRecord> endlessModeRecords;
    /// <summary>
    /// 已经解锁的配方列表
    /// </summary>
    public List<string> hasCraftedFoodTypes = new List<string>();
    /// <summary>
    /// 已经显示过的提示
    /// </summary>
    public List<string> tutorialsShown = new List<string>();
    [System.Serializable]
    public class TwitchDropData
    {
        public string benefitId;
        public List<ItemInfo> items;
        public TwitchDropData(string benefitId, List<ItemInfo> items)
        {
            this.benefitId = benefitId;
            // Copying the list means later changes to the caller's list do not alter the stored
            // record.
            this.items = new List<ItemInfo>(items);
        }
    }
    /// <summary>
    /// 已经兑换过的掉落奖励
    /// </summary>
    public List<TwitchDropData> twitchDropRewards = new List<TwitchDropData>();

    /// <summary>
    /// 点击过视频图片的食物
    /// </summary>
    public List<string> hiddenFoodRecords = new List<string>();

    /// <summary>
    /// The ending list is saved with the rest of the data, but it stays private, so only
    /// AddEndingAchieved and AllEndingAchieved reach it.
    /// </summary>
    [SerializeField]
    private List<EndingType> endingAchieved = new List<EndingType>();

    public CharacterCostumesData AnlingCostumes;

    public CharacterCostumesData CodyCostumes;


    public void RecordCraftFoodType(string itemId)
    {
        if (string.IsNullOrEmpty(itemId))
            return;

        // Replacing a null list first keeps the Contains and Add calls below from throwing.
        if (hasCraftedFoodTypes == null)
            hasCraftedFoodTypes = new List<string>();
        
        if(!hasCraftedFoodTypes.Contains(itemId))
            hasCraftedFoodTypes.Add(itemId);
    }

    public int GetCraftedFoodTypeCount()
    {
        if (hasCraftedFoodTypes == null)
            hasCraftedFoodTypes = new List<string>();
        
        return hasCraftedFoodTypes.Count;
    }

    public bool CheckTheFoodHasBeenCrafted(string itemId)
    {
        if (hasCraftedFoodTypes == null)
            hasCraftedFoodTypes = new List<string>();

        return hasCraftedFoodTypes.Contains(itemId);
    }

    public void AddReviewToturial(string tutorialId)
    {
        if (tutorialsShown == null)
            tutorialsShown = new List<string>();

        if(!tutorialsShown.Contains(tutorialId))
            tutorialsShown.Add(tutorialId);
    }

    public void AddTwitchDropRewards(string id, List<ItemInfo> items)
    {
        if (twitchDropRewards == null)
            twitchDropRewards = new List<TwitchDropData>();

        twitchDropRewards.Add(new TwitchDropData(id, items));
    }

    public void ChangeTwitchDropRewards(TwitchDropData data, string itemId, int count)
    {
        // Rebuilds the record's item list, setting every entry whose itemId matches to count. For
        // example, with items [A×3, B×2], itemId A and count 0, A is dropped and the result is
        // [B×2]; with count 5 it is [A×5, B×2].
        var slot = data.items;
        List<ItemInfo> result = new List<ItemInfo>();
        for (int i = 0; i < slot.Count; i++)
        {
            int oCount = slot[i].count;
            int newCount = oCount;
            if (slot[i].itemId == itemId)
            {
                newCount = count;
            } 

            // An entry whose count does not change is kept as the same object rather than copied.
            if (oCount == newCount)
            {
                result.Add(slot[i]);
            }
            else
            {
                // A changed entry is copied with the new count and its old endurance, unless the
                // new count is 0, in which case it is left out.
                if (newCount != 0)
                {
                    result.Add(new ItemInfo
                    {
                        itemId = itemId,
                        count = newCount,
                        endurance = slot[i].endurance
                    });
                } 
            }
        }

        // An empty result means every item went to zero, so the whole drop record is removed
        // instead of keeping an empty list.
        if(result.Count > 0)
        {
            data.items = result;
        }
        else
        {
            twitchDropRewards.Remove(data);
        }
    }

    public void AddEndingAchieved(EndingType endingType)
    {
        if (endingAchieved == null)
            endingAchieved = new List<EndingType>();

        if(!endingAchieved.Contains(endingType))
            endingAchieved.Add(endingType);
    }

    public bool AllEndingAchieved
    {
        get
        {
            if(endingAchieved == null)
                return false;
            
            // The getter returns true only if every declared EndingType value has been recorded.
            // For example, if the enum has three values and two were recorded, it returns false at
            // the first missing one.
            var all = System.Enum.GetValues(typeof(EndingType)).Cast<EndingType>().ToList();
            foreach (var e in all)
            { 
                if(!endingAchieved.Contains(e))
                    return false;
            }

            return true;
        }
    }
    #endregion
}

namespace Undying
{
    [CreateAssetMenu(menuName = "Save/DevSaveData_User")]
    public class DevSaveData_User : ScriptableObject
    {
        public RTD_Member[] _members;
        
    }

    [System.Serializable]
    public class RTD_Member
    { 
      
        public RTD_UserAbilities _userAbilities;
        public RTD_UserAttributes _UserAttributes;

    }

    [System.Serializable]
    public class RTD_Bag
    {
        [SerializeField] public List<RTD_BagSlot> _slots = new List<RTD_BagSlot>();
        public bool locked = false;
        public RTD_Bag()
        {
        }

        public RTD_Bag(int slotCount)
        {
            // Clear runs on the freshly created list, which then gets slotCount empty slots. A
            // count of 0 or less leaves the bag with no slots.
            _slots.Clear();
            for (int i = 0; i < slotCount; i++)
            {
                _slots.Add(new RTD_BagSlot());
            }
        }
    }

    [System.Serializable]
    public class RTD_BagSlot
    {
        public string _itemId;
        public int _itemCount;
        public float _endurance;

        public uint _gameTimeStamp;
        
        public ItemInfo item;

        public bool _locked;

    }
    [CreateAssetMenu(menuName = "Save/DevSaveData_Password")]
    public class DevSaveData_Password : ScriptableObject
    {
        [SerializeField]
        private RTD_Password[] _Passwords;
        public RTD_Password[] GetPasswords()
        {
            // ToArray returns a new array, so callers cannot replace entries in the serialized
            // field.
            return _Passwords.ToArray();
        }
    }
}
