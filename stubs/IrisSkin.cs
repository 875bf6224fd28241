// Stand-in for Sunisoft IrisSkin, the outside skinning engine (it restyles the forms from a .ssk
// skin file) that no registry serves. This one only holds its settings: it draws nothing and
// checks no serial number.
using System.ComponentModel;

namespace Sunisoft.IrisSkin
{
    public class SkinEngine : Component
    {
        public string SerialNumber = "";
        public string SkinFile = null;
        public bool SkinAllForm = false;

        public SkinEngine(Component owner)
        {
        }
    }
}
