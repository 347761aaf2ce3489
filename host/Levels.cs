// The host's per-gate data that goes with StreamingAssets/loveMachine.xls (sheet index = gate index):
// the step budget of each gate (TimeEyeControl.moveStepNums) and the hint of gates 1..25, which
// GateControl loads as yindao/TiShis/TiShi_N with N = gate index + 1.
using System.Collections.Generic;

namespace Host
{
    public static class Levels
    {
        // Base step budget by gate index; the eye shows base + base/3 + 4.
        public static readonly int[] MoveStepNums =
        {
            8, 5, 8, 5, 10, 8, 8, 10, 7, 10, 10, 8, 10,
            7, 10, 8, 10, 8, 10, 7, 10, 10, 8, 10, 7, 10,
        };

        // Hint by gate index (gate 0 has the fixed tutorial instead). Tokens: U D L R one tap
        // (ZouYiBu); a letter with a count, e.g. L5, a long press over that many cells (ZouDuoBu);
        // S switches the hand (HuanTianShi); a trailing ! ends a part (isStop). Each starts with
        // the left hand chosen, as the gate does.
        static readonly string[] Hints =
        {
            null, "R R R", "R3 S L3", "S L3", "S L4! S U4", "R3! S L3", "R! S L5", "S U R U! S R5",
            "R4 L", "R4! S U4", "S U3! S R5", "S L! S R5", "U L U! S L5", "S L4 R", "U3! S L5",
            "R3! S L3", "S L4! S U4", "R! S L5", "S U R U! S R5", "R4 L", "S U3! S R5", "R4! S U4",
            "S L! S R5", "U L U! S L5", "S L4 R", "U3! S L5",
        };

        // Fills the serialized hint list of a TiShi_N prefab for that gate.
        public static void FillHint(TiShiData data, int gateIndex)
        {
            data.tishiList = new List<TiShiDataStruct>();
            if (Hints[gateIndex] == null) return;
            foreach (string token in Hints[gateIndex].Split(' '))
            {
                TiShiDataStruct step = new TiShiDataStruct();
                step.isStop = token.EndsWith("!");
                string t = token.TrimEnd('!');
                if (t == "S")
                {
                    step.tiShiEventType = TiShiEventType.HuanTianShi;
                }
                else
                {
                    step.dir = t[0] == 'U' ? MoveDir.UP : t[0] == 'D' ? MoveDir.DOWN : t[0] == 'L' ? MoveDir.LEFT : MoveDir.RIGHT;
                    step.moveNum = t.Length > 1 ? int.Parse(t.Substring(1)) : 1;
                    step.tiShiEventType = t.Length > 1 ? TiShiEventType.ZouDuoBu : TiShiEventType.ZouYiBu;
                }
                data.tishiList.Add(step);
            }
        }
    }
}
