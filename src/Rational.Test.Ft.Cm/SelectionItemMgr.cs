using System;
using System.Collections.Generic;

namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// Collects the files of one command, decides each file's action from its state, and runs the
	/// actions only when no file is a problem.
	/// </summary>
	public class SelectionItemMgr
	{
		/// <summary>
		/// Neither list nor m_problem is ever cleared, so one instance serves one command.
		/// </summary>
		private readonly List<string> m_files = new List<string>();
		private readonly List<KeyValuePair<string, string>> m_actions = new List<KeyValuePair<string, string>>();
		private string m_comment;
		private bool m_problem;

		public void Append( string file )
		{
			m_files.Add( file );
		}

		/// <summary>
		/// Every file is checked even after a problem, so all reasons are printed in one pass.
		/// </summary>
		public void BuildSelectionList( CMOperation operation, string comment )
		{
			m_comment = comment;
			foreach ( string file in m_files )
			{
				ClearCase.State state = ClearCase.GetInstance().GetState( file );
				string action = null;
				string reason = null;
				switch ( operation )
				{
					case CMOperation.CheckoutReserved:
					case CMOperation.CheckoutUnreserved:
						if ( state == ClearCase.State.CheckedIn )
						{
							action = operation == CMOperation.CheckoutReserved ? "checkout -reserved" : "checkout -unreserved";
						}
						else
						{
							reason = state == ClearCase.State.CheckedOut ? "is already checked out" : "is not an element";
						}
						break;
					case CMOperation.Checkin:
						if ( state == ClearCase.State.CheckedOut )
						{
							action = "checkin";
						}
						else if ( state == ClearCase.State.NotElement )
						{
							// A file that is not yet an element is created and checked in in one
							// step.
							action = "mkelem -ci";
						}
						else
						{
							reason = "is not checked out";
						}
						break;
					case CMOperation.Remove:
						if ( state == ClearCase.State.CheckedIn )
						{
							action = "rmname";
						}
						else
						{
							reason = state == ClearCase.State.CheckedOut ? "is checked out" : "is not an element";
						}
						break;
				}
				if ( action != null )
				{
					m_actions.Add( new KeyValuePair<string, string>( file, action ) );
				}
				else
				{
					m_problem = true;
					// An operation with no case here leaves reason null, and the line then says
					// "cannot take" with the operation.
					Console.Error.WriteLine( "{0} {1}", file, reason ?? "cannot take " + operation );
				}
			}
		}

		public bool DoesProblemCauseCancel()
		{
			return m_problem;
		}

		/// <summary>
		/// m_problem is not checked here, and a failed action does not stop the rest. Actions run
		/// in append order.
		/// </summary>
		public void Run()
		{
			foreach ( KeyValuePair<string, string> item in m_actions )
			{
				ClearCase.GetInstance().Run( item.Value, item.Key, m_comment );
			}
		}
	}
}
