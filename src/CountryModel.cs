/*
 * Models one country's live state in a scenario: stability, attention, the destroyed and countered
 * flags, its active buffs, and the modifiers built up from its features. It is built either from a
 * template at a difficulty level, which applies each feature through InitFeatureResult, or from a
 * saved profile whose string fields are parsed back. A Timer created with OnTimer at
 * GlobalDefine.TIMER_INTERVAL_1S runs CalStatus, which decays stability and attention each tick.
 * Stability reaching zero destroys the country, and attention reaching its maximum marks it as
 * countered; both are reported to GameMgr. Percent modifiers are in units of 1/10000 and combine
 * as base * (1 + percent / 10000) + value.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ENUMS;

public class CountryModel:ModelBase
{
	private uint _typeId;
	private bool _isDestroyed;
	private bool _isCounter;
	/// <summary>
	/// Feature type ids active for this country. They are copied from the template or the save, not
	/// looked up again.
	/// </summary>
	private List<uint> _features;
	private List<BuffModel> _buffs;
	//稳定值
	private float _stability;
	//关注度
	private float _attention;
	//特性影响的技能抗性值
	private Dictionary<uint,int> _resistanceValue;
	//特性影响的技能抗性百分比
	private Dictionary<uint, int> _resistancePercent;

	//特性影响的稳定较大值
	private float _maxStabilityValue;
	//特性影响的稳定上限百分比
	private float _maxStabilityPercent;
	//特性影响的稳定伤害值
	private float _stabilityDamageValue;
	//特性影响的稳定伤害百分比
	private float _stabilityDamagePercent;
	//特性影响的关注度下降值
	private float _attentionRecoveryValue;
	//特性影响的关注度下降百分比
	private float _attentionRecoveryPercent;
	//特性影响的关注度上限值影响
	private float _maxAttentionPlusValue;
	//特性影响的关注度上限百分比
	private float _maxAttentionPlusPercent;
	//特性影响的关注度最小值
	private float _minAttentionPlusValue;
	//特性影响的关注度最小百分比
	private float _minAttentionPlusPercent;

	//特性影响的反制国家 + 值
	private float _counterPlusValue;
	//特性影响的反制国家 + 百分比
	private float _counterPlusPercent;
	//dlc特有 连携 跨国技能伤害单独加成系数
	private float[] _skillSeriesPlusValue;
	/// <summary>
	/// Percent counterpart of _skillSeriesPlusValue. Slot i serves skills whose group is i + 1, as
	/// GetFinalDamage shows.
	/// </summary>
	private float[] _skillSeriesPlusPercent;

	/// <summary>
	/// OnReceiveData dereferences this for spy and buff-end events, so it has to be assigned before
	/// those events arrive.
	/// </summary>
	public MapCountryInfoElement mapCountryInfoElement;
	/// <summary>
	/// The template data.
	/// </summary>
	private CountryTemplate _templateData;

	/// <summary>
	/// Its interval is used as the elapsed time per tick in CalStatus. A country loaded from a save
	/// as already destroyed never gets a timer.
	/// </summary>
	private Timer timer;
	/// <summary>
	/// Stability starts full at maxComplete[level]. Recovery is stored negated as a damage value,
	/// so CalStatus subtracting damage * time adds it back. For example, completeRecovery 2 gives
	/// damage -2, and with t = 1 and no percent, stability 50 becomes 50 - (-2) = 52 per tick.
	/// </summary>
	public CountryModel(CountryTemplate template,int level)
	{
		this._typeId = template.typeId;
		this._stability = template.maxComplete[level];
		this._attention = 0;
		this._stabilityDamageValue = -template.completeRecovery[level];

		this._attentionRecoveryValue = template.attentionFade[level];
		this._isDestroyed = false;
		this._isCounter = false;

		this._features = new List<uint>();
		foreach (uint k in template.features[level]) {
			this.features.Add (k);
		}
		_buffs = new List<BuffModel> ();

		_resistanceValue = new Dictionary<uint,int> ();
		_resistancePercent = new Dictionary<uint, int>();

		_skillSeriesPlusValue = new float[3];
		_skillSeriesPlusPercent = new float[3];
		// The template is read again from DBMgr by typeId. InitFeatureResult reads _templateData,
		// so this line must run before it.
		_templateData = DBMgr.instance.mScenarioData.mCountryTemplates[typeId];

		timer = new Timer (OnTimer, GlobalDefine.TIMER_INTERVAL_1S);

        // Runs last because the feature handlers need the dictionaries, the series arrays and
        // _templateData. It uses GameMgr's current level, not the level parameter.
        InitFeatureResult();
	}

	/// <summary>
	/// Every saved value is a string, so malformed text makes Parse throw. The accumulated modifier
	/// totals are restored directly and features are not applied again, so applying them here would
	/// count them twice.
	/// </summary>
	public CountryModel(SaveCountryProfile profile)
	{
		_typeId = uint.Parse (profile.typeId);
		_stability = float.Parse (profile.stability);
		_attention = float.Parse (profile.attention);
		_stabilityDamageValue = float.Parse (profile.stabilityDamageValue);
		_stabilityDamagePercent = float.Parse (profile.stabilityDamagePercent);
		_attentionRecoveryValue = float.Parse (profile.attentionRecoveryValue);
		_attentionRecoveryPercent = float.Parse (profile.attentionRecoveryPercent);
		_maxStabilityValue = float.Parse (profile.maxStabilityValue);
		_maxStabilityPercent = float.Parse (profile.maxStabilityPercent);
		_maxAttentionPlusValue = float.Parse (profile.maxAttentionPlusValue);
		_maxAttentionPlusPercent = float.Parse (profile.maxAttentionPlusPercent);
		_minAttentionPlusValue = float.Parse (profile.minAttentionPlusValue);
		_minAttentionPlusPercent = float.Parse (profile.minAttentionPlusPercent);
		_isDestroyed = bool.Parse (profile.isDestroyed);
		_isCounter = bool.Parse (profile.isCounter);
		_counterPlusValue = float.Parse (profile.counterPlusValue);
		_counterPlusPercent = float.Parse (profile.counterPlusPercent);
		_features = new List<uint> ();
		foreach(string k in profile.features)
		{
			_features.Add (uint.Parse (k));
		}
		_resistanceValue = new Dictionary<uint, int> ();
		foreach(var k in profile.resistanceValue)
		{
			_resistanceValue.Add (uint.Parse (k.Key), int.Parse (k.Value));
		}
		_resistancePercent = new Dictionary<uint, int> ();
		foreach(var k in profile.resistancePercent)
		{
			_resistancePercent.Add (uint.Parse (k.Key), int.Parse (k.Value));
		}
		_skillSeriesPlusValue = new float[3];
		// The saved series arrays must hold at least three entries.
		for (int i = 0; i < 3; i++)
		{
			_skillSeriesPlusValue [i] = float.Parse (profile.skillSeriesPlusValue [i]);
		}
		_skillSeriesPlusPercent = new float[3];
		for (int i = 0; i < 3; i++)
		{
			_skillSeriesPlusPercent [i] = float.Parse (profile.skillSeriesPlusPercent [i]);
		}
		_templateData = DBMgr.instance.mScenarioData.mCountryTemplates[typeId];
		_buffs = new List<BuffModel> ();
		foreach (var k in profile.buffs)
		{
			// AddBuff dispatches Event_Add_Buff once for each restored buff, which is why _buffs
			// is created first.
			AddBuff (new BuffModel (this, k));
		}
		if (!_isDestroyed)
		{
			timer = new Timer (OnTimer, GlobalDefine.TIMER_INTERVAL_1S);
			// Runs one tick of decay at once on load.
			CalStatus ();
		}
	}

	public uint typeId { get { return _typeId; } }
	public bool isDestroyed {get {return _isDestroyed;}}
	public bool isCounter {get {return _isCounter;}}

	public List<uint> features{get {return _features;}}

	public List<BuffModel> buffs {
		get {
			return _buffs;
		}
		set {
			_buffs = value;
		}
	}

	public float stability {
		get {
			return _stability; 
		}
		// Ignored once destroyed. Equal values dispatch nothing. The event carries the old value
		// and the requested value before clamping. For example, with a max of 100, setting 120
		// dispatches (old, 120) and stores 100.
		set {
            if (isDestroyed)
            {
                return;
            }
			if (_stability != value) {
				DispatchValueUpdateEvent (EventMessage.Event_Stability_Change, _stability, value);
				_stability = Mathf.Clamp (value, 0, GetMaxStability());
			}
		}
	}

	public float attention {
		get {
			return _attention;
		}
		// Frozen once countered. The value is clamped to the min and max limits, and then any
		// negative result is forced to zero, because feature modifiers can push the minimum below
		// zero. Reaching the max calls OnCountryCounter. The event carries the stored value in
		// both slots.
		set 
		{
			if (isCounter)
			{
				return;
			}
			_attention = Mathf.Clamp (value, GetMinAttention(), GetMaxAttention());
			if (attention < 0) 
			{
				attention = 0;
			}
			if (attention >= GetMaxAttention ())
			{
				OnCountryCounter ();
			}
			DispatchValueUpdateEvent (EventMessage.Event_Attention_Change, attention, attention);
		}
	}
	public Dictionary<uint,int> resistanceValue{get{ return _resistanceValue;}}
	public Dictionary<uint,int> resistancePercent{get{ return _resistancePercent;}}

	public float maxStabilityValue
	{
		get {
			return _maxStabilityValue;
		}
		set {
			_maxStabilityValue = value;
		}
	}

	public float maxStabilityPercent
	{
		get
		{
			return _maxStabilityPercent;
		}
		set{
			_maxStabilityPercent = value;
		}
	}

	public float stabilityDamageValue
	{
		get {
			return _stabilityDamageValue;
		}
	}

	public float stabilityDamagePercent
	{
		get
		{
			return _stabilityDamagePercent;
		}
	}

	public float attentionRecoveryValue
	{
		get {
			return _attentionRecoveryValue;
		}
	}

	public float attentionRecoveryPercent
	{
		get
		{
			return _attentionRecoveryPercent;
		}
	}

	public float maxAttentionPlusValue
	{
		get
		{
			return _maxAttentionPlusValue;
		}
		set
		{
			_maxAttentionPlusValue = value;
		}
	}

	public float maxAttentionPlusPercent
	{
		get{
			return _maxAttentionPlusPercent;

		}
		set{
			_maxAttentionPlusPercent = value;
		
		}
	}

	public float minAttentionPlusValue
	{
		get
		{
			return _minAttentionPlusValue;
		}
		set
		{
			_minAttentionPlusValue = value;
		}
	}

	public float minAttentionPlusPercent
	{
		get{
			return _minAttentionPlusPercent;

		}
		set{
			_minAttentionPlusPercent = value;

		}
	}

	public float counterPlusValue
	{
		get
		{
			return _counterPlusValue;
		}
		set
		{
			_counterPlusValue = value;
		}
	}

	public float counterPlusPercent
	{
		get
		{
			return _counterPlusPercent;
		}
		set
		{
			_counterPlusPercent = value;
		}
	}

	public float[] skillSeriesPlusValue
	{
		get{ return _skillSeriesPlusValue; }
	}

	public float[] skillSeriesPlusPercent
	{
		get{ return _skillSeriesPlusPercent; }
	}
	public CountryTemplate templateData{get{return _templateData;}}

	/// <summary>
	/// Looks up each feature id for the current game level in mFeatureTemplates and applies its
	/// modifiers. An id that is absent is logged with the country and the feature.
	/// </summary>
	private void InitFeatureResult()
	{
		foreach (var k in templateData.features[GameMgr.instance.gameData.level])
		{
            if (!DBMgr.instance.mScenarioData.mFeatureTemplates.ContainsKey(k))
            {
                Log.Error(string.Concat("key does not exists : country = ", templateData.typeId, " feature = ", k));
            }
			AddFeatureResult(DBMgr.instance.mScenarioData.mFeatureTemplates[k]);
		}
	}

	public void OnTimer()
	{
		CalStatus ();
	}

	public void InitData()
	{

	}

	/// <summary>
	/// Creates the buff.
	/// </summary>
	/// <returns>The buff.</returns>
	/// <param name="skillData">Skill data.</param>
	public BuffModel CreateBuff(SkillModel skillData)
	{
		BuffModel model = new BuffModel (this, skillData);
		GameMgr.instance.playerData.gold -= skillData.templateData.skillCost;
		skillData.isCd = true;
		skillData.cdFinishTime = GameMgr.instance.gameData.gameTime + skillData.templateData.skillCd;
		AddBuff (model);
		return model;
	}

	/// <summary>
	/// Returns the history entry's cd to the caller.
	/// </summary>
	public float AddResult(HistoryTemplate historyData)
	{
		AddBuff (new BuffModel (this, historyData));
		return historyData.cd;
	}

	/// <summary>
	/// The panel refresh happens only when the open city panel shows this country.
	/// </summary>
	public void AddBuff(BuffModel buff)
	{
		_buffs.Add (buff);
		DispatchValueUpdateEvent (EventMessage.Event_Add_Buff, 0, 0);
		if (PanelCity.instance != null && PanelCity.instance.countryData == this)
		{
			PanelCity.instance.ShowResultLog ();
		}
	}
	/// <summary>
	/// Adds the feature result.
	/// </summary>
	/// <param name="feature">Feature.</param>
	public void AddFeatureResult(FeatureTemplate feature)
	{
		switch (feature.type) {
		case FeatureType.FeatureType_Resistance:
			{
				AddSkillResistance (feature.param, feature.value, feature.percent);
				DispatchValueUpdateEvent (EventMessage.Event_Resistance_Change, 0, 0);
			}
			break;
		case FeatureType.FeatureType_MaxStability:
			AddMaxStability (feature.value, feature.percent);
			break;
		case FeatureType.FeatureType_StabilityPlus:
			AddStabilityPlus (feature.value, feature.percent);
			break;
		case FeatureType.FeatureType_StabilityRecovery:
			// Recovery is stored as damage, so a recovery feature of 3 lowers damage by 3. This
			// gives 3 more stability per unit of time.
			AddStabilityDamage (-feature.value, -feature.percent);
			break;
		case FeatureType.FeatureType_MaxAttention:
			AddMaxAttention (feature.value, feature.percent);
			break;
		case FeatureType.FeatureType_MinAttention:
			AddMinAttention (feature.value, feature.percent);
			break;
		case FeatureType.FeatureType_AttentionRecovery:
			AddAttentionRecovery(feature.value, feature.percent);
			break;
		case FeatureType.FeatureType_AttentionPlus:
			AddAttentionPlus (feature.value, feature.percent);
			break;
		case FeatureType.FeatureType_Counter:
			AddPlusCounter (feature.value, feature.percent);
			break;
		case FeatureType.FeatureType_SkillSeries1:
			AddSeriesResistance (0, feature.value, feature.percent);
			break;
		case FeatureType.FeatureType_SkillSeries2:
			AddSeriesResistance (1, feature.value, feature.percent);
			break;
		case FeatureType.FeatureType_SkillSeries3:
			AddSeriesResistance (2, feature.value, feature.percent);
			break;
		default:
			Log.Error("不存在的特性类型 ！ "+feature.type);
			break;
		}
	}

	/// <summary>
	/// Mirrors AddFeatureResult by subtracting the same amounts. The StabilityPlus case does
	/// nothing here, and SubAttentionPlus has an empty body, so one-shot value changes stay in
	/// place.
	/// </summary>
	public void SubFeatureResult(FeatureTemplate feature)
	{
		switch (feature.type) {
		case FeatureType.FeatureType_Resistance:
			{
				SubSkillResistance (feature.param, feature.value, feature.percent);
				DispatchValueUpdateEvent (EventMessage.Event_Resistance_Change, 0, 0);
			}
				break;
		case FeatureType.FeatureType_MaxStability:
			SubMaxStability (feature.value, feature.percent);
			break;
		case FeatureType.FeatureType_StabilityPlus:
			break;
		case FeatureType.FeatureType_StabilityRecovery:
			SubStabilityDamage (-feature.value, -feature.percent);
			break;
		case FeatureType.FeatureType_MaxAttention:
			SubMaxAttention (feature.value, feature.percent);
			break;
		case FeatureType.FeatureType_MinAttention:
			SubMinAttention (feature.value, feature.percent);
			break;
		case FeatureType.FeatureType_AttentionRecovery:
			SubAttentionRecovery (feature.value, feature.percent);
			break;
		case FeatureType.FeatureType_AttentionPlus:
			SubAttentionPlus (feature.value, feature.percent);
			break;
		case FeatureType.FeatureType_Counter:
			SubPlusCounter (feature.value, feature.percent);
			break;
		case FeatureType.FeatureType_SkillSeries1:
			SubSeriesResistance (0, feature.value, feature.percent);
			break;
		case FeatureType.FeatureType_SkillSeries2:
			SubSeriesResistance (1, feature.value, feature.percent);
			break;
		case FeatureType.FeatureType_SkillSeries3:
			SubSeriesResistance (2, feature.value, feature.percent);
			break;
		default:
			Log.Error("不存在的特性类型 ！ "+feature.type);
			break;
		}
	}
	//添加抗性
	private void AddSkillResistance(uint skillId, int value, int percent)
	{
		if (resistanceValue.ContainsKey(skillId)) {
			resistanceValue [skillId] += value;
		} else {
			resistanceValue.Add (skillId, value);
		}
		if (resistancePercent.ContainsKey (skillId)) {
			resistancePercent [skillId] += percent;
		} else {
			resistancePercent.Add (skillId, percent);
		}
	}
	//移除抗性
	private void SubSkillResistance(uint skillId, int value, int percent)
	{
		if (resistanceValue.ContainsKey(skillId)) {
			resistanceValue [skillId] -= value; 
		} else {
			Log.Error("要删除的抗性值不存在 ！ "+skillId);
		}
		if (resistancePercent.ContainsKey (skillId)) {
			resistancePercent [skillId] -= percent;
		} else {
			Log.Error("要删除的抗性百分比不存在 ！ "+skillId);
		}
	}
	//添加稳定值变化
	private void AddStabilityPlus(float value, float percent)
	{
		stability = stability * (1 + percent / 10000) + value;
	}
	//添加关注度上限变化
	private void AddMaxAttention(int value, int percent)
	{
		maxAttentionPlusValue += value;
		maxAttentionPlusPercent += percent;
	}
	//移除关注度上限变化
	private void SubMaxAttention(int value, int percent)
	{
		maxAttentionPlusValue -= value;
		maxAttentionPlusPercent -= percent;
	}
	//增加关注度下限变化
	private void AddMinAttention(int value, int percent)
	{
		minAttentionPlusValue += value;
		minAttentionPlusPercent += percent;
	}
	//移除关注度下限变化
	private void SubMinAttention(int value, int percent)
	{
		minAttentionPlusValue -= value;
		minAttentionPlusPercent -= percent;
	}
	//添加稳定值回血值变化
	public void AddStabilityDamage(float value, int percent)
	{
		_stabilityDamageValue += value;
		_stabilityDamagePercent += percent;
	}
	//移除稳定值回血值变化
	public void SubStabilityDamage(float value, int percent)
	{
		_stabilityDamageValue  -= value;
		_stabilityDamagePercent -= percent;
	}
	/// <summary>
	/// Adds the max stability.
	/// </summary>
	/// <param name="value">Value.</param>
	/// <param name="percent">Percent.</param>
	private void AddMaxStability(float value, int percent)
	{
		maxStabilityValue += value;
		maxStabilityPercent += percent;
	}
	/// <summary>
	/// Subs the max stability.
	/// </summary>
	/// <param name="value">Value.</param>
	/// <param name="percent">Percent.</param>
	private void SubMaxStability(float value, int percent)
	{
		maxStabilityValue -= value;
		maxStabilityPercent -= percent;
	}
	/// <summary>
	/// Adds the attention.
	/// </summary>
	/// <param name="value">Value.</param>
	public void AddAttention(float value)
	{
		attention += value;
	}
	/// <summary>
	/// Adds the attention recovery.
	/// </summary>
	/// <param name="value">Value.</param>
	/// <param name="percent">Percent.</param>
	public void AddAttentionRecovery(float value, int percent)
	{
		_attentionRecoveryValue += value;
		_attentionRecoveryPercent += percent;
	}
	/// <summary>
	/// Subs the attention recovery.
	/// </summary>
	/// <param name="value">Value.</param>
	/// <param name="percent">Percent.</param>
	public void SubAttentionRecovery(float value, int percent)
	{
		_attentionRecoveryValue -= value;
		_attentionRecoveryPercent -= percent;
	}
	/// <summary>
	/// Adds the attention plus.
	/// </summary>
	/// <param name="value">Value.</param>
	/// <param name="percent">Percent.</param>
	private void AddAttentionPlus(float value, int percent)
	{
		attention = attention * (1 + percent * 1.0f / 10000) + value;
	}
	/// <summary>
	/// Subs the attention plus.
	/// </summary>
	/// <param name="value">Value.</param>
	/// <param name="percent">Percent.</param>
	private void SubAttentionPlus(float value, int percent)
	{
	}
	/// <summary>
	/// Adds the plus counter.
	/// </summary>
	/// <param name="value">Value.</param>
	/// <param name="percent">Percent.</param>
	private void AddPlusCounter(float value, int percent)
	{
		counterPlusValue += value;
		counterPlusPercent += percent;
	}
	private void SubPlusCounter(float value, int percent)
	{
		counterPlusValue -= value;
		counterPlusPercent -= percent;
	}
	/// <summary>
	/// Index 0 to 2 matches skill group 1 to 3 in GetFinalDamage.
	/// </summary>
	private void AddSeriesResistance(int index, float value, int percent)
	{
		skillSeriesPlusValue [index] += value;
		skillSeriesPlusPercent[index] += percent;
	}
	private void SubSeriesResistance(int index, float value, int percent)
	{
		skillSeriesPlusValue [index] -= value;
		skillSeriesPlusPercent [index] -= percent;
	}
	/// <summary>
	/// Gets the max stability.
	/// </summary>
	/// <returns>The max stability.</returns>
	public float GetMaxStability()
	{
		return templateData.maxComplete [GameMgr.instance.gameData.level] * (1 + maxStabilityPercent / 10000) + maxStabilityValue;
	}
	/// <summary>
	/// Gets the max attention.
	/// </summary>
	/// <returns>The max attention.</returns>
	public float GetMaxAttention()
	{
		return templateData.maxAttention [GameMgr.instance.gameData.level] * (1 + maxAttentionPlusPercent / 10000) + maxAttentionPlusValue;
	}
	public float GetMinAttention()
	{
		return minAttentionPlusValue;
	}
	/// <summary>
	/// 计算单个国家稳定度等
	/// </summary>
	public void CalStatus()
	{
		if (isDestroyed)
		{
			return;
		}
		float _time = timer.interval;
		float _complete = (stability * (1 - stabilityDamagePercent / 10000 * _time) - stabilityDamageValue * _time);
		float max = GetMaxStability ();
		stability = Mathf.Clamp(_complete, 0, max);
		if (templateData.typeId == 30050 && maxStabilityValue < 0)
		{
			Log.Debug("GetMaxStability = "+max);
			Log.Debug("stability = "+stability);
		}
		if (stability == 0)
		{//now destroyed
			OnCountryDestroy ();
		} 

		// While attention is at or above the minimum, it decays within [min, max]. While it is
		// below a raised minimum, the lower bound becomes its current value, so decay cannot lower
		// it further but growth can still raise it.
		if (!isCounter)
		{
			float _attentionValue = attention * (1 - attentionRecoveryPercent / 10000 * _time) - attentionRecoveryValue * _time;
			if (attention >= GetMinAttention ())
			{
				attention = Mathf.Clamp (_attentionValue, GetMinAttention (), GetMaxAttention ());
				
			}
			else
			{
				attention = Mathf.Clamp (_attentionValue, attention, GetMaxAttention ());
			}
		}
	}

	/// <summary>
	/// The flag is set first so that later stability writes are ignored. The buff list is then set
	/// to null, so code that reads buffs after this point has to check isDestroyed first, as
	/// OnReceiveData does.
	/// </summary>
	private void OnCountryDestroy()
	{
		_isDestroyed = true;
		timer.Destroy ();
		foreach(BuffModel m in buffs)
		{
			m.OnDestroy ();
		}
		buffs.Clear ();
		buffs = null;
        //公国联动
        int level = GameMgr.instance.gameData.level;
        // Each ally that is not yet destroyed gains allyAttention[level] attention and loses
        // allyConnect[level] stability, both as flat changes. An ally pushed to zero here is only
        // destroyed on its own next CalStatus tick.
        foreach (uint ally in templateData.allyList[level])
        {
            if (!GameMgr.instance.mCountryList[ally].isDestroyed)
            {
                GameMgr.instance.mCountryList[ally].AddAttentionPlus(templateData.allyAttention[level], 0);
                GameMgr.instance.mCountryList[ally].AddStabilityPlus(-templateData.allyConnect[level], 0);
            }
        }

		GameMgr.instance.DestroyCountry (this);
	}

	/// <summary>
	/// Setting the flag freezes attention and skips its decay in CalStatus.
	/// </summary>
	private void OnCountryCounter()
	{
		_isCounter = true;
		GameMgr.instance.CounterCountry (this);
	}

	private void OnCountryReleaseCounter()
	{
	}

	/// <summary>
	/// Returns true when either the flat or the percent entry for this skill's typeId is positive.
	/// Series modifiers are not considered.
	/// </summary>
	public bool CheckPlusResult(SkillModel skill)
	{
		if ((resistanceValue.ContainsKey(skill.templateData.typeId) && resistanceValue[skill.templateData.typeId] >0) 
			|| (resistancePercent.ContainsKey(skill.templateData.typeId) && resistancePercent[skill.templateData.typeId] >0))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Counts a buff only when its spyDesc is neither empty nor "0".
	/// </summary>
	public bool HasSpyInfo()
	{
		foreach (BuffModel buff in buffs)
		{
			if (buff.spyDesc != string.Empty && buff.spyDesc != "0" )
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// On Event_Buff_End, the spy and event markers are hidden only when no spy buff remains and
	/// the spy marker is showing.
	/// </summary>
	public void OnReceiveData(System.Object obj, ValueUpdateEvenArgs args)
	{
		if (isDestroyed == true)
		{
			return;
		}
		if (args.key == EventMessage.Event_Add_Spy)
		{
			if (!mapCountryInfoElement.isShowEvent)
			mapCountryInfoElement.ShowEvent ();
			if (!mapCountryInfoElement.isShowSpy)
				mapCountryInfoElement.ShowSpy ();
		}
		else if (args.key == EventMessage.Event_Buff_End)
		{
			if (!HasSpyInfo() && mapCountryInfoElement.isShowSpy)
			{
				mapCountryInfoElement.HideSpy ();
				mapCountryInfoElement.HideEvent ();
			}
			if (PanelCity.instance != null && PanelCity.instance.countryData == this)
			{
				PanelCity.instance.ShowResultLog ();
			}
		}
		else if (args.key == EventMessage.Event_Buff_Start)
		{
		}
	}
	/// <summary>
	/// Gets the final damage.
	/// </summary>
	/// <returns>The final damage.</returns>
	/// <param name="skill">Skill.</param>
	public float GetFinalDamage(SkillModel skill)
	{
		float skillResistance = 0;
		float percent = 0;
		int index = (int)skill.group;
		float series = skillSeriesPlusValue[index - 1];
		float seriesPercent = skillSeriesPlusPercent[index - 1];
		if (resistanceValue.ContainsKey(skill.templateData.typeId))
		{
			skillResistance = resistanceValue [skill.templateData.typeId];
		}
		if (resistancePercent.ContainsKey(skill.templateData.typeId))
		{
			percent = resistancePercent [skill.templateData.typeId];
		}
		return skill.templateData.skillResult * (1 + (percent + seriesPercent) / 10000) + skillResistance + series;
	}
}
