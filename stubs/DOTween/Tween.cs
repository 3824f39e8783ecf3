namespace DG.Tweening { public class Tween {} }
