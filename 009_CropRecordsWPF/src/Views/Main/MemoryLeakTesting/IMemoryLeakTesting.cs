namespace CropRecordsWPF.Views.Main.MemoryLeakTesting
{
    /// <summary>
    /// The memory leak testing screen: counts the view models made and disposed, by type name.
    /// </summary>
    public interface IMemoryLeakTesting
    {
        void ViewModelCreated(string viewModelName);
        void ViewModelDisposed(string viewModelName);
    }

    /// <summary>
    /// Holds the one memory leak testing screen, so its counts last while the program runs.
    /// </summary>
    public static class MemoryLeakTestingViewModel_Manager
    {
        public static IMemoryLeakTesting ViewModel { get; set; }
    }
}
