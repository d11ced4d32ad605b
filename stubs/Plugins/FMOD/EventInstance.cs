// Stand-in of FMOD Studio (FMOD.Studio.EventInstance, ParameterInstance, STOP_MODE, EVENT_PROPERTY): no
// sound, but an instance keeps what it is told: started or stopped, paused, volume, properties, 3D
// attributes, its parameters' values and whether it was released. Every parameter name exists (there
// is no bank to say otherwise).
using System.Collections.Generic;

namespace FMOD.Studio
{
	public enum STOP_MODE
	{
		ALLOWFADEOUT,
		IMMEDIATE
	}

	public enum EVENT_PROPERTY
	{
		MINIMUM_DISTANCE,
		MAXIMUM_DISTANCE
	}

	public partial class ParameterInstance
	{
		float value;

		public RESULT setValue(float value)
		{
			this.value = value;
			return RESULT.OK;
		}

		public RESULT getValue(out float value)
		{
			value = this.value;
			return RESULT.OK;
		}
	}

	public partial class EventInstance
	{
		readonly Dictionary<string, ParameterInstance> parameters = new Dictionary<string, ParameterInstance>();
		readonly Dictionary<EVENT_PROPERTY, float> properties = new Dictionary<EVENT_PROPERTY, float>();
		bool playing;
		bool paused;
		bool released;
		float volume = 1f;
		ATTRIBUTES_3D attributes;

		public RESULT getParameter(string name, out ParameterInstance instance)
		{
			if (!parameters.TryGetValue(name, out instance))
			{
				instance = new ParameterInstance();
				parameters[name] = instance;
			}
			return RESULT.OK;
		}

		public RESULT setProperty(EVENT_PROPERTY index, float value)
		{
			properties[index] = value;
			return RESULT.OK;
		}

		public RESULT set3DAttributes(ATTRIBUTES_3D attributes)
		{
			this.attributes = attributes;
			return RESULT.OK;
		}

		public RESULT start()
		{
			playing = true;
			return RESULT.OK;
		}

		public RESULT stop(STOP_MODE mode)
		{
			playing = false;
			return RESULT.OK;
		}

		public RESULT getPaused(out bool paused)
		{
			paused = this.paused;
			return RESULT.OK;
		}

		public RESULT setPaused(bool paused)
		{
			this.paused = paused;
			return RESULT.OK;
		}

		public RESULT setVolume(float volume)
		{
			this.volume = volume;
			return RESULT.OK;
		}

		public RESULT release()
		{
			released = true;
			return RESULT.OK;
		}
	}
}
