/*
 * Adds a ConnectionProperties value to the package source base and passes every constructor
 * argument straight through. The property is a plain field with no checks, so it stays null until
 * it is set.
 */
namespace ZalriLio.DtsCompare.Engine
{
	/// <summary>
	/// This is the general implementation of an <see cref="IServer"/>. 
	/// </summary>
    public abstract class AbstractServer : AbstractPackageSource, IServer
    {
        internal AbstractServer(ZalriLio.DtsCompare.ObjectModel.IObjectFactory objectFactory, CacheManager quickPackages, IMessageHandler messageHandler, bool useLocalDataCache, bool useCompressedCache)
            : base(objectFactory,quickPackages,messageHandler,useLocalDataCache,useCompressedCache)
        {
        }

        private ConnectionProperties connectionProperties;


        public ConnectionProperties ConnectionProperties
        {
            get
            {
                return connectionProperties;
            }
            set
            {
                connectionProperties = value;
            }
        }
    }
}
