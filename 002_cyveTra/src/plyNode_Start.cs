using UnityEngine;

namespace cyveTra
{
public class plyNode_Start : plyNode
{
    public override int Enter() { return (outLinks.Length < 1) ? (int)ReturnCode.Stop : 0;} // entry has no errors. you must have an exit though
    public override string PrettyName() { return "Start";}
    public override void OnAddedToGraph() { base.OnAddedToGraph(); __rect = new Rect( 50,100, 50,40);}
}
}
