using System;
using System.Collections.Generic;

// The camera parameter sets of one image chain by name, persisted in one XML file.
internal class CCamParamSetMap
{
	private List<string> m_keys = new List<string>();
	private Dictionary<string, CCamParamSet> m_map = new Dictionary<string, CCamParamSet>();
	private string m_strParamFilePath;
	private string m_strParamFileName;

	public CCamParamSetMap(string strParamFilePath, string strParamFileName)
	{
		m_strParamFilePath = strParamFilePath;
		m_strParamFileName = strParamFileName;
	}

	private string FileName
	{
		get { return System.IO.Path.Combine(m_strParamFilePath ?? "", m_strParamFileName); }
	}

	public int GetNumParamSets() { return m_keys.Count; }

	public string GetKeyName(int nIdx) { return nIdx >= 0 && nIdx < m_keys.Count ? m_keys[nIdx] : null; }

	public string GetParamFilePath() { return m_strParamFilePath; }

	public void SetParamFilePath(string strPath) { m_strParamFilePath = strPath; }

	public string GetParamFileName() { return m_strParamFileName; }

	// The keys of the sets stored in the parameter file, in file order.
	public List<string> GetStoredKeys()
	{
		List<string> keys = new List<string>();
		if (!System.IO.File.Exists(FileName))
			return keys;
		System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
		doc.Load(FileName);
		if (doc.DocumentElement != null && doc.DocumentElement.Name == "CamParams")
			foreach (System.Xml.XmlNode node in doc.DocumentElement.ChildNodes)
				if (node is System.Xml.XmlElement)
					keys.Add(node.Name);
		return keys;
	}

	public CCamParamSet Get(string strKey)
	{
		CCamParamSet pSet;
		return strKey != null && m_map.TryGetValue(strKey, out pSet) ? pSet : null;
	}

	public bool MakeAndAddParamSet(string strKey, JallaNex.TImgChainParams oParams, bool bLoad)
	{
		if (string.IsNullOrEmpty(strKey) || m_map.ContainsKey(strKey))
			return false;
		CCamParamSet pSet = new CCamParamSet(FileName, strKey, oParams);
		if (bLoad)
			pSet.Load();
		m_map.Add(strKey, pSet);
		m_keys.Add(strKey);
		return true;
	}

	public bool SetParamSet(string strKey, JallaNex.TImgChainParams oParams)
	{
		CCamParamSet pSet = Get(strKey);
		if (pSet == null)
			return false;
		pSet.ParamSetRef = oParams;
		return true;
	}

	public bool Load(string strKey, JallaNex.TImgChainParams oDefault)
	{
		if (Get(strKey) == null)
			return MakeAndAddParamSet(strKey, oDefault, true);
		return Get(strKey).Load();
	}

	public bool Save(string strKey)
	{
		CCamParamSet pSet = Get(strKey);
		if (pSet == null)
			return false;
		pSet.Save();
		return true;
	}

	public bool SaveAll()
	{
		foreach (CCamParamSet pSet in m_map.Values)
			pSet.Save();
		return true;
	}

	public bool Remove(string strKey)
	{
		if (!m_map.Remove(strKey ?? ""))
			return false;
		m_keys.Remove(strKey);
		return true;
	}

	public void RemoveAll()
	{
		m_map.Clear();
		m_keys.Clear();
	}
}
