/*
 * Wraps one owned job for menu screens. The constructor copies the given UserJob and swaps in the
 * job definition from master data, and every other member reads that copy. The keys list holds the
 * deck slots the job sits in, filled through AddKey, and drives the duplicate check and the deck
 * icon list. The ability queries scan job_abilities, matching on data_type ("Element" or
 * "WeaponType") and data_id, and turn ranks into counts, best entries or parameter_list_ names.
 */
using System.Collections.Generic;
using System.Linq;
using Model;
using Menu;

public class ClientJob
{
	const string jobDetailRarityLabel = "star_job_detail_class_";
	const string parameterListString = "parameter_list_";
	public UserJob userJob;
	public List<PositionKey> keys = new List<PositionKey>();
	/// <summary>
	/// Maps deck type and deck sequence to a list icon name: type 1 has sequences 1 to 4, type 2
	/// has 1 to 9, and (0,0) gives an empty name.
	/// </summary>
	private Dictionary<DeckKey,string> deckIcon = new Dictionary<DeckKey,string>{
		{new DeckKey(0,0),string.Empty}, 
		{new DeckKey(1,1),
		"icon_listparty_major_1"},{
		new DeckKey(1,2),
		"icon_listparty_major_2"},{
		new DeckKey(1,3),
		"icon_listparty_major_3"},{
		new DeckKey(1,4),
		"icon_listparty_major_4"},{
		new DeckKey(2,1),
		"icon_listparty_minor_1"},{
		new DeckKey(2,2),
		"icon_listparty_minor_2"},{
		new DeckKey(2,3),
		"icon_listparty_minor_3"},{
		new DeckKey(2,4),
		"icon_listparty_minor_4"},{
		new DeckKey(2,5),
		"icon_listparty_minor_5"},{
		new DeckKey(2,6),
		"icon_listparty_minor_6"},{
		new DeckKey(2,7),
		"icon_listparty_minor_7"},{
		new DeckKey(2,8),
		"icon_listparty_minor_8"},{
		new DeckKey(2,9),
		"icon_listparty_minor_9"}
	};
	
	public ClientJob(UserJob userJob)
	{
		// Builds a new UserJob field by field, so the wrapper does not hold the passed object; the
		// deck sequence array is copied too, through the List constructor.
		var newuserJob = new UserJob();
		newuserJob.id = userJob.id;
		
		// マスターデータ上書き jobのみ
		var job = Nordatro.MasterData.GetJob(userJob.job_id);
		
		newuserJob.job = job;
		newuserJob.job_id = userJob.job_id;
		newuserJob.level = userJob.level;
		newuserJob.position = userJob.position;
		newuserJob.user_deck_sequences = new List<int>(userJob.user_deck_sequences).ToArray();
		newuserJob.user_id = userJob.user_id;
		newuserJob.exp = userJob.exp;
		newuserJob.partner = userJob.partner;
		newuserJob.designated_weapon = userJob.designated_weapon;
		
		this.userJob = newuserJob;
		
		inDeck = false;
	}
	
	public bool inDeck;
	
	/// <summary>
	/// True when any stored key has the same deck type and deck sequence; position is not compared.
	/// </summary>
	public bool DuplicateInParty(PositionKey key)
	{
	    foreach(var item in this.keys)
	    {
	        if (item.deckType == key.deckType && item.deckSequence == key.deckSequence)
	        {
	            return true;
	        }
	    }
	    
	    return false;
	}
	
	public List<string> DeckIconList
	{
	    get
	    {
	        var iconList = new List<string>();
	        
	        foreach(var item in this.keys)
	        {
                var deckKey = new DeckKey(item.deckType,item.deckSequence);
	            // The Dictionary indexer throws KeyNotFoundException for a pair outside the
	            // deckIcon table, so every stored key must use a listed pair.
	            iconList.Add(this.deckIcon[deckKey]);
	        }
	        
	        return iconList;
	    }
	}
	
	public string LevelString
	{
		get 
		{ 
			return this.userJob.level + "/" + this.userJob.job.max_level; 
		}
	}
	
	public string DetailRarityString
	{
		get 
		{ 
			return jobDetailRarityLabel + this.userJob.job.rarity; 
		}
	}
	
	public void AddKey(PositionKey key)
	{
		keys.Add(key);
	}
	
	public int GoodElementAbilityCount(int typeId)
	{
		var num = 0;
		
		foreach (var jobAbility in this.userJob.job.job_abilities) {
			// Counts Element abilities for typeId whose rank is above 0; two matching entries with
			// ranks 2 and 0 give 1.
			if (jobAbility.data_type.Equals("Element") 
				&& jobAbility.data_id == typeId
				&& jobAbility.ability_rank.rank > 0
			) 
			{
				num++;
			}
		}
		return num;
	}
	
	public JobAbility GetBestElementAbility(int[] elementIds)
	{
		// Picks the highest-ranked Element ability whose id is in elementIds; OrderByDescending is
		// stable, so among equal ranks the first in list order wins, and First throws when nothing
		// matches.
		return this.userJob.job.job_abilities
					.Where(w => w.data_type == "Element" && elementIds.Contains(w.data_id))
					.OrderByDescending(v => v.ability_rank.rank).First();
	}
public JobAbility GetBestWeaponTypeAbility(int[] typeIds)
    {
        return this.userJob.job.job_abilities
                    .Where(w => w.data_type == "WeaponType" && typeIds.Contains(w.data_id))
                    .OrderByDescending(v => v.ability_rank.rank).First();
    }
	
	public int GetElementAbilityRank(int elementId)
	{
		// Rank of the first Element ability with this id; throws InvalidOperationException when
		// there is none, where ElementRankString falls back instead.
		return this.userJob.job.job_abilities
					.Where(v => v.data_type == "Element" && v.data_id == elementId).First().ability_rank.rank;
	}
public int GetWeaponTypeAbilityRank(int weaponTypeId)
    {
        return this.userJob.job.job_abilities
                    .Where(v => v.data_type == "WeaponType" && v.data_id == weaponTypeId).First().ability_rank.rank;
    }
	public PositionKey IsSameDeck(PositionKey srcPositionKey)
	{
		foreach(var item in keys)
		{
			if (item.deckSequence == srcPositionKey.deckSequence && item.deckType == srcPositionKey.deckType)
			{
				// Returns a new PositionKey built from the first matching key, so it carries that
				// key's position; null when no stored key shares the deck.
				return new PositionKey(item.deckType, item.deckSequence, item.position);
			}
		}
		
		return null;
	}

    public double GetWeaponType(int typeId)
    {
        return 
            (from v in this.userJob.job.job_abilities 
            where v.data_type.Equals("WeaponType") && v.data_id == typeId 
            orderby v.ability_rank.positive_value descending select v)
            .First().ability_rank.positive_value;
    }

    public int GoodWeaponTypeAbilityCount(int typeId)
    {
        int num = 0;
        foreach (var jobAbility in this.userJob.job.job_abilities)
        {
            if (jobAbility.data_type.Equals("WeaponType") 
                && jobAbility.data_id == typeId
                && jobAbility.ability_rank.rank > 0) 
            {
                num++;
            }
        }
        return num;
    }

    public string ElementRank(int id)
	{
		foreach(var ability in this.userJob.job.job_abilities)
		{
			if (ability.data_type.Equals("Element") && ability.data_id == id)
			{
				return ClientJob.parameterListString + ability.ability_rank.rank_string;
			}
		}
		// This fallback equals parameterListString plus the "d" that ElementRankString returns in
		// the same case.
		return "parameter_list_d";
	}
	
	public string ElementRankString(int id)
	{
		foreach(var ability in this.userJob.job.job_abilities)
		{
			if (ability.data_type.Equals("Element") && ability.data_id == id)
			{
				return ability.ability_rank.rank_string;
			}
		}
		return "d";
	}
	
}
