using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Shared helpers and the character data file (Resources/DataCharacter).</summary>
public class Config
{
    public static void AddTagRecursively(Transform _transform, string _tag, int _layer)
    {
        _transform.gameObject.tag = _tag;
        _transform.gameObject.layer = _layer;
        foreach (Transform child in _transform)
        {
            AddTagRecursively(child, _tag, _layer);
        }
    }

    static DataCharacter LoadDataCharacter()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("DataCharacter", typeof(TextAsset));
        return JsonUtility.FromJson<DataCharacter>(textAsset.text);
    }

    public static InfoCharacter GetInfoCharacter(int _id)
    {
        return LoadDataCharacter().listInfoCharacter.Find(x => x.id == _id);
    }

    public static CharacterSkillUpdate GetCharacterSkillUpdate(int _id)
    {
        return LoadDataCharacter().listCharacterSkillUpdate.Find(x => x.id == _id);
    }
}

[Serializable]
public class DataCharacter
{
    public List<InfoCharacter> listInfoCharacter;
    public List<CharacterSkillUpdate> listCharacterSkillUpdate;
}

/// <summary>A character's skill upgrades, Q, W, E and R in that order.</summary>
[Serializable]
public class CharacterSkillUpdate
{
    public int id;
    public List<SkillUpdate> listSkill;
}

/// <summary>Per level: percent more damage and dame added, each capped at its max.</summary>
[Serializable]
public class SkillUpdate
{
    public float percent;
    public float percentMax;
    public float dame;
    public float dameMax;
}
