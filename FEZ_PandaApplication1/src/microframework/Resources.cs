/*
 * Gives typed access to the assembly's string resources.
 */
namespace microframework {
    using System;
    using Microsoft.SPOT;


    internal class Resources {
        static System.Resources.ResourceManager manager;

        internal static System.Resources.ResourceManager ResourceManager {
            get {
                // Created on first use and reused afterwards.
                if ((manager == null)) {
                    manager = new System.Resources.ResourceManager("microframework.Resources", typeof(Resources).Assembly);
                }
                return manager;
            }
        }

        internal static System.String GetString(Resources.StringResources id) {
            // Looks the entry up by its enum id and casts it to a string.
            return ((System.String)(ResourceUtility.GetObject(ResourceManager, id)));
        }

        [Serializable()]
        internal enum StringResources : short {
            String1 = 1228,
        }
    }
}
