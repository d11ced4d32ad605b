/*
 * Seven thin subclasses of Mode, none adding fields or logic: each constructor only forwards its
 * arguments to a matching Mode constructor, so all behaviour and state live in Mode. Every class
 * takes a lone ModeCore, and most also accept starting data.
 */
using UnityEngine;

[System.Serializable]
public class Training : Mode
{
	public Training(ModeCore m_modeCore) : base(m_modeCore)
	{
	}
	public Training(Track m_track, ModeCore m_modeCore) : base(m_track, m_modeCore)
	{
		
	}
}

[System.Serializable]
public class Career : Mode
{
	public Career(CareerEvent m_careerEvent,  ModeCore m_modeCore) : base(m_careerEvent, m_modeCore)
	{
	}

	public Career(ModeCore m_modeCore) : base(m_modeCore)
	{
		
	}
}


[System.Serializable]
public class Arena : Mode
{
	public Arena(ModeCore m_modeCore) : base(m_modeCore)
	{
	}
	public Arena(Track m_track, ModeCore m_modeCore) : base(m_track, m_modeCore)
	{
		
	}
}

[System.Serializable]
public class LicenseMode : Mode
{
	public LicenseMode(ModeCore m_modeCore) : base(m_modeCore)
	{
		
	}
	/// <summary>
	/// Unlike the other subclasses, the core comes first here, matching this base overload's
	/// parameter order; the licence and its course are passed together.
	/// </summary>
	public LicenseMode(ModeCore m_core, License m_license, LicenseCourse m_course ) : base(m_core, m_license, m_course)
	{
		
	}
}

[System.Serializable]
public class Offroad : Mode
{
	/// <summary>
	/// Offroad, Rally and Asphalt share this same two-constructor shape and differ only in type.
	/// </summary>
	public Offroad(LevelValues lv, ModeCore _modeCore) : base(lv, _modeCore)
	{
	}
	
	public Offroad(ModeCore _modeCore) : base(_modeCore)
	{
	}
}

[System.Serializable]
public class Rally : Mode
{
	public Rally(LevelValues lv, ModeCore _modeCore) : base(lv, _modeCore)
	{
	}
	
	public Rally(ModeCore _modeCore) : base(_modeCore)
	{
	}
}


[System.Serializable]
public class Asphalt : Mode
{
	public Asphalt(LevelValues lv, ModeCore _modeCore) : base(lv, _modeCore)
	{
	}
	
	public Asphalt(ModeCore _modeCore) : base(_modeCore)
	{
	}
}
