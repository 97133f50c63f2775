/*
 * Drives a list of particle systems from string commands: Emit bursts particles, and Play and Stop
 * switch emission, each taking comma-separated indices into fx. Every index is range-checked
 * before use, and each action also reaches the particle systems beneath the chosen one.
 */
using UnityEngine;

public class ParticleEnableEmission : MonoBehaviour {

	[SerializeField]
	private ParticleSystem[] fx;


	//calback message
	public void Emit(string values)
	{
		// Entries are handled last to first: "2e10,0" emits 1 particle from fx[0] and then 10 from
		// fx[2].
		string[] entries = values.Split(',');
		int i = entries.Length;
		while(i > 0)
		{
			string[] parts = entries[--i].Split('e');
			if(parts == null) continue;

            int index = 0;

            int _count_emit = 1;
            // A failed parse leaves 0, so an unreadable index addresses fx[0] and an unreadable
            // count falls back to 1 in _Emit.
            int.TryParse(parts[0], out index);
            if (parts.Length > 1) int.TryParse(parts[1], out _count_emit);

			_Emit(index, _count_emit);
		}
	}
    private void _Emit(int index, int count_emit)
    {
        if (count_emit < 1) count_emit = 1;
        if (index > -1 && fx != null && index < fx.Length) emit(index, count_emit);    
    }

	//calback message
	public void Play(string values)
	{
		string[] indices = values.Split(',');
		int i = indices.Length;
		while(i > 0)
		{
            int index = 0;
            int.TryParse(indices[--i], out index); 
			_Play(index);
		}
	}

	//calback message
	public void Stop(string values)
	{
		string[] indices = values.Split(',');
		int i = indices.Length;
		while(i > 0)
		{
            int index = 0;
            int.TryParse(indices[--i], out index); 
			_Stop(index);
		}
	}

	private void _Play(int index)
	{
        if (index > -1 && fx != null && index < fx.Length) enableEmission(index, true);
	}
	private void _Stop(int index)
	{
       if (index > -1 && fx != null && index < fx.Length) enableEmission(index, false);
	}


    private void emit(int index, int count_emit)
    {
        fx[index].Emit(count_emit);
        // GetComponentsInChildren also returns fx[index] itself, which is skipped below so that it
        // does not emit twice.
        ParticleSystem[] p = fx[index].GetComponentsInChildren<ParticleSystem>();
        if (p != null)
        {
            int i = p.Length;
            while (i > 0)
            {
                if (p[--i] != fx[index]) p[i].Emit(count_emit);
            }
        }
    }

	private void enableEmission(int index, bool state)
	{
        // The root is switched off first, but the children list includes the root, so it ends at
        // state like the rest.
        fx[index].enableEmission = false;
        ParticleSystem[] p = fx[index].GetComponentsInChildren<ParticleSystem>();
        if (p != null)
        {
            int i = p.Length;
            while (i > 0)
            {
                p[--i].enableEmission = state;
            }
        }  
	}
}
