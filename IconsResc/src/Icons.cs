namespace ResGraphics
{
    /// <summary>
    /// The SVG icons the screens show, as the bytes of an SVG document (GuiHelper.SvgFromBytes).
    /// The art is not in the repository: every icon is the same blank placeholder picture.
    /// </summary>
    public static class Icons
    {
        private static readonly byte[] blank = System.Text.Encoding.UTF8.GetBytes("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"24\" height=\"24\" viewBox=\"0 0 24 24\"/>");

        public static byte[] alert_outline { get { return blank; } }
        public static byte[] arrow_down { get { return blank; } }
        public static byte[] arrow_expand_down { get { return blank; } }
        public static byte[] arrow_expand_left { get { return blank; } }
        public static byte[] arrow_expand_right { get { return blank; } }
        public static byte[] arrow_expand_up { get { return blank; } }
        public static byte[] arrow_up { get { return blank; } }
        public static byte[] cached { get { return blank; } }
        public static byte[] calendar_clock { get { return blank; } }
        public static byte[] cards_variant { get { return blank; } }
        public static byte[] chart_bell_curve { get { return blank; } }
        public static byte[] chart_boxplot { get { return blank; } }
        public static byte[] chart_histogram { get { return blank; } }
        public static byte[] chart_timeline { get { return blank; } }
        public static byte[] clipboard_alert_outline { get { return blank; } }
        public static byte[] clipboard_check_outline { get { return blank; } }
        public static byte[] clipboard_list_outline { get { return blank; } }
        public static byte[] clipboard_outline { get { return blank; } }
        public static byte[] clipboard_pulse_outline { get { return blank; } }
        public static byte[] clipboard_text_multiple_outline { get { return blank; } }
        public static byte[] clipboard_text_outline { get { return blank; } }
        public static byte[] close_box_outline { get { return blank; } }
        public static byte[] close_circle_outline { get { return blank; } }
        public static byte[] comment_text_outline { get { return blank; } }
        public static byte[] content_save_outline { get { return blank; } }
        public static byte[] content_save_settings_outline { get { return blank; } }
        public static byte[] counter { get { return blank; } }
        public static byte[] current_ac { get { return blank; } }
        public static byte[] cursor_ctrl_pagedown { get { return blank; } }
        public static byte[] cursor_ctrl_pageup { get { return blank; } }
        public static byte[] cursor_default_click_outline_chart { get { return blank; } }
        public static byte[] cursor_default_click_outline_table_tree { get { return blank; } }
        public static byte[] cursor_pagedown { get { return blank; } }
        public static byte[] cursor_pageup { get { return blank; } }
        public static byte[] data_thresholding_outline { get { return blank; } }
        public static byte[] database { get { return blank; } }
        public static byte[] database_search { get { return blank; } }
        public static byte[] download_network_outline { get { return blank; } }
        public static byte[] export { get { return blank; } }
        public static byte[] file_check_outline { get { return blank; } }
        public static byte[] file_outline { get { return blank; } }
        public static byte[] file_remove_outline { get { return blank; } }
        public static byte[] file_replace_outline { get { return blank; } }
        public static byte[] file_settings_variant_outline { get { return blank; } }
        public static byte[] file_table_outline { get { return blank; } }
        public static byte[] file_tree { get { return blank; } }
        public static byte[] filter { get { return blank; } }
        public static byte[] filter_outline { get { return blank; } }
        public static byte[] folder_alert_outline { get { return blank; } }
        public static byte[] folder_cancel_outline { get { return blank; } }
        public static byte[] folder_download_outline { get { return blank; } }
        public static byte[] folder_home_outline { get { return blank; } }
        public static byte[] folder_information_outline { get { return blank; } }
        public static byte[] folder_move_outline { get { return blank; } }
        public static byte[] folder_open_outline { get { return blank; } }
        public static byte[] folder_outline { get { return blank; } }
        public static byte[] folder_outline_filters { get { return blank; } }
        public static byte[] folder_star_outline { get { return blank; } }
        public static byte[] folder_sync_outline { get { return blank; } }
        public static byte[] folder_text_outline { get { return blank; } }
        public static byte[] folder_upload_outline { get { return blank; } }
        public static byte[] format_vertical_align_top { get { return blank; } }
        public static byte[] format_wrap_MIN_MAX { get { return blank; } }
        public static byte[] format_wrap_top_bottom { get { return blank; } }
        public static byte[] gauge { get { return blank; } }
        public static byte[] help_circle_outline { get { return blank; } }
        public static byte[] hide_axis { get { return blank; } }
        public static byte[] hide_name { get { return blank; } }
        public static byte[] hide_phase { get { return blank; } }
        public static byte[] hide_selected { get { return blank; } }
        public static byte[] information_outline { get { return blank; } }
        public static byte[] log { get { return blank; } }
        public static byte[] magnify_minus_outline { get { return blank; } }
        public static byte[] magnify_plus_outline { get { return blank; } }
        public static byte[] magnify_remove_outline { get { return blank; } }
        public static byte[] magnify_scale_auto { get { return blank; } }
        public static byte[] magnify_scale_auto_displayed { get { return blank; } }
        public static byte[] magnify_scan { get { return blank; } }
        public static byte[] mail_outline { get { return blank; } }
        public static byte[] menu_swap_outline { get { return blank; } }
        public static byte[] printer { get { return blank; } }
        public static byte[] printer_settings { get { return blank; } }
        public static byte[] remove_axis { get { return blank; } }
        public static byte[] remove_name { get { return blank; } }
        public static byte[] remove_phase { get { return blank; } }
        public static byte[] remove_selected { get { return blank; } }
        public static byte[] restart { get { return blank; } }
        public static byte[] server_network { get { return blank; } }
        public static byte[] server_network_1 { get { return blank; } }
        public static byte[] server_network_off { get { return blank; } }
        public static byte[] show_all { get { return blank; } }
        public static byte[] show_axis { get { return blank; } }
        public static byte[] show_name { get { return blank; } }
        public static byte[] show_phase { get { return blank; } }
        public static byte[] show_selected { get { return blank; } }
        public static byte[] table_of_contents { get { return blank; } }
        public static byte[] view_2_column_outline { get { return blank; } }
        public static byte[] view_3_column_outline { get { return blank; } }
        public static byte[] view_dashboard_outline { get { return blank; } }
        public static byte[] view_splitted_tabed_outline { get { return blank; } }
        public static byte[] view_tabed_outline { get { return blank; } }
    }
}

namespace ResGraphics.Keys
{
    // The main form opens this namespace (using ResGraphics.Keys;) and takes nothing from it; another
    // assembly sees a namespace only through a type in it.
    internal static class NamespaceMarker
    {
    }
}
