/*
 * Implements ICMAPI_CPP while holding raw unmanaged pointers; its deletion callback does nothing.
 */
using System;

using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Script;

public class ClearCaseCSharpIf : Rational.Test.Ft.Cm.ICMAPI_CPP
{
	protected unsafe CClearCase *m_cc;
	protected String m_psGenericError;
	protected unsafe CSharpMarshaller *m_pMarshall;

	public void _Deleted( string name )
	{
	}

	public void __dtor()
	{
		// After __dtor runs, the garbage collector skips this object's finalizer.
		GC.SuppressFinalize( this );
	}
}
