using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class BossTests : LevelPlay
    {
        readonly ITestOutputHelper o;
        public BossTests(ITestOutputHelper o) { this.o = o; }

        [Fact]
        public void Explore()
        {
            var sw = System.Diagnostics.Stopwatch.StartNew();
            Enter(LevelIDs.A15);
            o.WriteLine("entered " + Time.time + " wall " + sw.ElapsedMilliseconds);
            Logic.coffeManager.IncreaseCoffee(2000);
            for (int col = 1; col <= 4; col++)
            {
                for (int row = 1; row <= 3; row++)
                    o.WriteLine(row + "," + col + " " + (Place(row % 4, row, col)?.name ?? "null"));
                Engine.Run(3f);
            }
            string last = "";
            for (int i = 0; i < 1500; i++)
            {
                Engine.Run(0.2f);
                string w = Logic.waveManager.ActiveWave?.name;
                var boss = GameObject.FindObjectsOfType<BossLogic>().FirstOrDefault();
                string s = w + " boss=" + (boss == null ? "-" : boss.GetComponent<EnemyHealth>().health + " " + boss.CurrentStageLogic?.stageName);
                if (s != last) { o.WriteLine(Time.time + " " + s + " wall " + sw.ElapsedMilliseconds); last = s; }
                if (w == "Wave_TapToContinue(Clone)") break;
            }
            o.WriteLine("errors: " + string.Join("\n", Engine.Errors));
        }
    }
}
