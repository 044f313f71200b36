public static class WorldScene { public static void Build(int level) { new UnityEngine.GameObject("AllController"); } }
