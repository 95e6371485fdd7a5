namespace DVDVideoSoft.Controls
{
    /// <summary>
    /// What the user did on a row of a Dl2View; carried by Dl2View.RowActionEventArgs.
    /// </summary>
    public enum ListItemActionType
    {
        DoubleClick,
        DoubleClickCtrl,
        MouseRightButtonClicked,
        CheckClicked,
        TitleChanged,
        StartButtonClicked,
        PauseButtonClicked,
        StopButtonClicked,
        RemoveButtonClicked,
        PlayButtonClicked,
        OutputFolderButtonClicked,
        FormatButtonClicked,
        LearnMoreButtonClicked,
        CancelOpeningClick
    }
}
