/*
 * Base ScriptableObject for a table asset. The virtual hooks here are overridden by TemplateDict,
 * and the defaults describe an empty table: no rows, null from GetAll, and isEmpty true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiteTo.Dralatra.Templates;
using Assets.Scripts.Launch.Template;

[System.Serializable]
public class TemplateData : ScriptableObject
{
    public virtual void Build(TextAsset text)
    {
    }
    public virtual void BuildString(string text)
    {
    }

    /// <summary>
    /// 解析带等号或换行字符串
    /// </summary>
    public virtual void BuildIni(string text)
    {
    }




    public virtual void Init()
    {
        
    }
    public virtual void InitTemplates()
    {

    }

    /// <summary>
    /// yield break yields an empty sequence, not null.
    /// </summary>
    public virtual IEnumerable<object> GetData()
    {
        yield break;
    }

    public virtual object[] GetAll()
    {
        return null;
    }

    public virtual bool isEmpty()
    {
        return true;
    }
}
