/*
 * Base for backend services; its one helper throws UnexpectedBackendException when the error
 * object passed in is null.
 */
namespace ObriVex.Core
{
	public abstract class AbstractBackendService
	{
        protected void ThrowIfErrorIsNull(BackendError error)
        {
			if(error == null){
				throw new UnexpectedBackendException();
			}
		}
    }
}
