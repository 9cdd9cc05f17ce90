namespace EldaNix.Operator.Interfaces
{
   /// <summary>
   /// Positions in the main menu (File, Settings, Help) to pass to IOperatorEngine.RegisterMenu.
   /// </summary>
   public static class DefaultMenu
   {
      /// <summary>
      /// Right after the File menu.
      /// </summary>
      public const int MenuDirectory = 1;
   }
}
