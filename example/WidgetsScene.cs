public static class WidgetsScene { public static void Load() {} }
