using System;
using System.Collections.Generic;

namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// While enabled, remembers each file's state once it has been read; Disable forgets them all.
	/// </summary>
	public class StateCache
	{
		private static readonly StateCache s_instance = new StateCache();

		private readonly Dictionary<string, ClearCase.State> m_states = new Dictionary<string, ClearCase.State>();
		private bool m_enabled;

		public static StateCache GetInstance()
		{
			return s_instance;
		}

		public void Enable()
		{
			m_enabled = true;
		}

		public void Disable()
		{
			m_enabled = false;
			m_states.Clear();
		}

		public ClearCase.State Lookup( string file, Func<string, ClearCase.State> read )
		{
			ClearCase.State state;
			if ( !m_enabled )
			{
				return read( file );
			}
			if ( !m_states.TryGetValue( file, out state ) )
			{
				state = read( file );
				m_states[file] = state;
			}
			return state;
		}
	}
}
