/*
 * Creates data-access objects by reflection: each method loads the assembly named by Path and
 * instantiates the type named by a GobalData getter, cast to the matching interface.
 */
using System.Reflection;
namespace IDAL {
public sealed class DALFactory
{
	/// <summary>
	/// Read once, on first use of the class.
	/// </summary>
	private static readonly string Path=GobalData.GetDataDALPath();
	public DALFactory()
	{

	}
	public IDataSearch CreateDataSearch()
	{
		// A type name that is not found yields null, not an exception.
		return (IDataSearch)Assembly.Load(Path).CreateInstance(GobalData.GetDataSearchPath());
	}
	public IKeyWord CreateKeyWord()
	{
		return (IKeyWord)Assembly.Load(Path).CreateInstance(GobalData.GetKeyWordsPath());
	}
	public IPageArgus CreatePageArgus()
	{
		return (IPageArgus)Assembly.Load(Path).CreateInstance(GobalData.GetPageArgusPath());
	}
	public IPageMaker CreatePageMaker()
	{
		return (IPageMaker)Assembly.Load(Path).CreateInstance(GobalData.GetPageMaker());
	}
	public IRegHost CreateRegHost()
	{
		return (IRegHost)Assembly.Load(Path).CreateInstance(GobalData.GetRegHostPath());
	}
}
}
