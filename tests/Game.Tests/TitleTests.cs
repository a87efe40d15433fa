using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class TitleTests : Play
    {
        static ProfileManager Pm { get { return Logic.profileManager; } }

        [Fact]
        public void Probe()
        {
            Load("_TITLE");
            System.Console.WriteLine(Do("look"));
            System.Console.WriteLine(Do("type InputField_Name Ann"));
            System.Console.WriteLine(Do("tap Button_Save"));
            Engine.Run(1f);
            System.Console.WriteLine(Do("look"));
            System.Console.WriteLine(Pm.GetNumProfiles() + " " + Pm.GetProfileName(0) + " errors " + Engine.Errors.Count);
            Assert.False(true);
        }
    }
}
