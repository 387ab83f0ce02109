/*
 * Plain data records that DBMgr keeps for a scenario: scenarios, scenario info, countries,
 * buildings, features, skills, achievements and history events. Fields shown as text keep a lookup
 * key in a private field, and each get resolves it through DBMgr.instance.GetStrByName, so the
 * setter takes a key while the getter returns the looked-up text. Because these are structs,
 * assigning one copies its fields, but the Lists and arrays inside are still shared references.
 */
using System.Collections.Generic;
using UnityEngine;
using ENUMS;


public class DBTemplates
{
	public DBTemplates()
	{

	}
}

public struct ScenarioTemplate
{
	public uint typeId;
	public uint order;
	private string _name;
	public string path;
	public string minimapImage;
	public string worldmapFile;
	private string _description;
	public List<uint> givenBuildings;
	public byte selectableNum;
	public List<uint> selectableBuildings;
	public uint cultComplete;
	public uint rankC;
	public uint rankB;
	public uint rankA;
	public uint rankS;
	public uint pointDefault;
	public List<uint> pointKill;
	public List<float> goldProduce;
	public List<float> initGold;
	public ushort[] startDate;
	public ushort[] endDate;
	public float cameraHeight;
	public float cameraZoomLevel;
	public Vector2 cameraCenterPos;
	public Vector2 cameraMinPos;
	public Vector2 cameraMaxPos;
	public string medal;
    public string btnimage;

	/// <summary>
	/// Resolved on every read, so DBMgr.instance must be available whenever name is read.
	/// </summary>
	public string name{
		get {
            return DBMgr.instance.GetStrByName(_name);
		}
        set
        {
            _name = value;
        }
	}

	public string description{
		get {
			return DBMgr.instance.GetStrByName(_description);
		}
        set
        {
            _description = value;
        }
	}
}

public struct ScenarioInfoTemplate
{
	public uint typeId;
	public int[] point;
	public string[] hint;
	private string _name;
	public string[] other;
	public string name{
		get {
            return DBMgr.instance.GetStrByName(_name);
		}
        set
        {
            _name = value;
        }
	}
}

/// <summary>
/// The List fields are indexed by game level, as CountryModel reads them with GameMgr's current
/// level.
/// </summary>
public struct CountryTemplate
{
	public string minimapCountry;
	public int MaxPos;
	public int MinPos;
	public uint typeId;
	public uint order;
	private string _name;
	public string image;
	public Color color;
	public string bgmSuffix;
	public string cityIcon;
    public string kingIcon;
    public int mapCountryId;
	public List<string> description;
	public List<string> spyDescription;

	/// <summary>
	/// One list of feature type ids for each level, applied to a new country by InitFeatureResult.
	/// </summary>
	public List<List<uint>> features;
	public List<List<uint>> allyList;
	/// <summary>
	/// Subtracted from each surviving ally's stability when this country is destroyed.
	/// allyAttention is added to their attention.
	/// </summary>
	public List<float> allyConnect;
	public List<float> allyAttention;
	public List<uint> destroyHistory;

	public List<float> attentionFade;
	/// <summary>
	/// CountryModel stores this negated as stability damage, so a positive value restores stability
	/// each tick. attentionFade becomes the starting attention recovery.
	/// </summary>
	public List<float> completeRecovery;

	public List<float> maxAttention;
	public List<float> maxComplete;

	public List<float> counter;

    public List<string> kingDesc;

	public string name{
		get {
            return DBMgr.instance.GetStrByName(_name);
		}
        set
        {
            _name = value;
        }
	}
}

public struct BuildingTemplate{
	public uint typeId;
	public byte groupId;
	public List<uint> scenarioId;
	public uint order;
	private string _name;
	public string icon;
	public string iconBg;
	public uint price;
	public List<uint> skillUnlock;
	public List<uint> skillList;
	public string name{
		get {
			return DBMgr.instance.GetStrByName(_name);
		}
        set
        {
            _name = value;
        }
	}
}

/// <summary>
/// value is a flat amount and percent is in 1/10000. For resistance features, param holds the skill
/// typeId.
/// </summary>
public struct FeatureTemplate
{
	public uint typeId;
	private string _name;
	public FeatureType type;
	public uint param;
	public int value;
	public int percent;
	public string name{
		get {
            return DBMgr.instance.GetStrByName(_name);
		}
        set
        {
            _name = value;
        }
	}
}

/// <summary>
/// skillResult is the base for GetFinalDamage. CreateBuff subtracts skillCost from gold and adds
/// skillCd to gameTime to set the cooldown end.
/// </summary>
public struct SkillTemplate
{
	public uint typeId;
	private string _skillName;
	public string skillIcon;
	private string _skillDescBoard;
	public uint skillCost;
	public uint skillResult;
	public uint skillAttention;
	public uint skillCd;
	public uint duration;
	public string effect;
    public string uiEffect;
	public string sound;
	public string skillName{
		get {
            return DBMgr.instance.GetStrByName(_skillName);
		}
        set
        {
            _skillName = value;
        }
	}
	public string skillDescBoard{
		get {
			return DBMgr.instance.GetStrByName(_skillDescBoard);
		}
        set
        {
            _skillDescBoard = value;
        }
	}
}

public struct AchievementTemplate
{
	public uint typeId;
	public uint scenarioId;
	private string _name;
	public string icon;
	private string _desc;
	public uint num;
	public uint achieveType;
	public List<float> target;
	public string name{
		get {
            return DBMgr.instance.GetStrByName(_name);
		}
        set
        {
            _name = value;
        }
	}
	public string desc{
		get {
            return DBMgr.instance.GetStrByName(_desc);
		}
        set
        {
            _desc = value;
        }
	}
}

/// <summary>
/// AddResult returns cd to its caller.
/// </summary>
public struct HistoryTemplate
{
	public uint typeId;
	public uint eventId;
	public ENUMS.HistoryType type;
	public uint phase;
	public uint country;
	public int weight;
	public List<uint> featureIdList;
	public uint triggerEra;
	public uint duration;
	public float cd;
	public float rollCd;
	public string icon;
	private string _tittle;
	private string _mailDesc;
	private string _spyDesc;
	public string effect;
	public string sound;
	public bool hint;
	public string tittle{
		get {
            return DBMgr.instance.GetStrByName(_tittle);
		}
        set
        {
            _tittle = value;
        }
	}
	public string mailDesc{
		get {
            return DBMgr.instance.GetStrByName(_mailDesc);
		}
        set
        {
            _mailDesc = value;
        }
	}
	public string spyDesc{
		get {
            return DBMgr.instance.GetStrByName(_spyDesc);
		}
        set
        {
            _spyDesc = value;
        }
	}
}
