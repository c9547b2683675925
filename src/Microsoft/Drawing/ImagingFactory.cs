/*
 * Lazily creates one COM imaging factory from a fixed class id on the first GetImaging call, then
 * returns that same instance.
 */
using System;

namespace Microsoft.Drawing
{
    public static class ImagingFactory
    {
        private static IImagingFactory factory;

        public static IImagingFactory GetImaging()
        {
            if (ImagingFactory.factory == null)
            {
                // The cast requires the created COM object to implement IImagingFactory.
                ImagingFactory.factory = (IImagingFactory)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E")));
            }
            return factory;
        }
    }
}
