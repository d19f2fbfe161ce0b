namespace Telerik.Libraries.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Messages() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telerik.Libraries.Resources.Messages", typeof(Messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AboutTheVideo {
            get {
                return ResourceManager.GetString("AboutTheVideo", resourceCulture);
            }
        }
        
        internal static string ACommentOn {
            get {
                return ResourceManager.GetString("ACommentOn", resourceCulture);
            }
        }
        
        internal static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        internal static string AddACategory {
            get {
                return ResourceManager.GetString("AddACategory", resourceCulture);
            }
        }
        
        internal static string AddANewTag {
            get {
                return ResourceManager.GetString("AddANewTag", resourceCulture);
            }
        }
        
        internal static string AddATag {
            get {
                return ResourceManager.GetString("AddATag", resourceCulture);
            }
        }
        
        internal static string AdditionalInfo {
            get {
                return ResourceManager.GetString("AdditionalInfo", resourceCulture);
            }
        }
        
        internal static string AdditionalInfoNote {
            get {
                return ResourceManager.GetString("AdditionalInfoNote", resourceCulture);
            }
        }
        
        internal static string AddSubcategory {
            get {
                return ResourceManager.GetString("AddSubcategory", resourceCulture);
            }
        }
        
        internal static string AllContentItems {
            get {
                return ResourceManager.GetString("AllContentItems", resourceCulture);
            }
        }
        
        internal static string AllItems {
            get {
                return ResourceManager.GetString("AllItems", resourceCulture);
            }
        }
        
        internal static string AllLibraries {
            get {
                return ResourceManager.GetString("AllLibraries", resourceCulture);
            }
        }
        
        internal static string AllLibrariesDescription {
            get {
                return ResourceManager.GetString("AllLibrariesDescription", resourceCulture);
            }
        }
        
        internal static string Allow {
            get {
                return ResourceManager.GetString("Allow", resourceCulture);
            }
        }
        
        internal static string Allow1 {
            get {
                return ResourceManager.GetString("Allow1", resourceCulture);
            }
        }
        
        internal static string Allowed {
            get {
                return ResourceManager.GetString("Allowed", resourceCulture);
            }
        }
        
        internal static string AllTags {
            get {
                return ResourceManager.GetString("AllTags", resourceCulture);
            }
        }
        
        internal static string AllTypes {
            get {
                return ResourceManager.GetString("AllTypes", resourceCulture);
            }
        }
        
        internal static string AlphabeticalList {
            get {
                return ResourceManager.GetString("AlphabeticalList", resourceCulture);
            }
        }
        
        internal static string Approve {
            get {
                return ResourceManager.GetString("Approve", resourceCulture);
            }
        }
        
        internal static string Approve1 {
            get {
                return ResourceManager.GetString("Approve1", resourceCulture);
            }
        }
        
        internal static string Archive_Description {
            get {
                return ResourceManager.GetString("Archive_Description", resourceCulture);
            }
        }
        
        internal static string Archive_DisplayName {
            get {
                return ResourceManager.GetString("Archive_DisplayName", resourceCulture);
            }
        }
        
        internal static string AreYouSure {
            get {
                return ResourceManager.GetString("AreYouSure", resourceCulture);
            }
        }
        
        internal static string AreYouSure_Delete {
            get {
                return ResourceManager.GetString("AreYouSure_Delete", resourceCulture);
            }
        }
        
        internal static string AreYouSure_Move {
            get {
                return ResourceManager.GetString("AreYouSure_Move", resourceCulture);
            }
        }
        
        internal static string AreYouSureBulk {
            get {
                return ResourceManager.GetString("AreYouSureBulk", resourceCulture);
            }
        }
        
        internal static string AreYouSureLibraries {
            get {
                return ResourceManager.GetString("AreYouSureLibraries", resourceCulture);
            }
        }
        
        internal static string AreYouSureReport {
            get {
                return ResourceManager.GetString("AreYouSureReport", resourceCulture);
            }
        }
        
        internal static string AudiosCountLabel {
            get {
                return ResourceManager.GetString("AudiosCountLabel", resourceCulture);
            }
        }
        
        internal static string Author {
            get {
                return ResourceManager.GetString("Author", resourceCulture);
            }
        }
        
        internal static string AuthorInput {
            get {
                return ResourceManager.GetString("AuthorInput", resourceCulture);
            }
        }
        
        internal static string BackToAllComments {
            get {
                return ResourceManager.GetString("BackToAllComments", resourceCulture);
            }
        }
        
        internal static string BackToAllComments1 {
            get {
                return ResourceManager.GetString("BackToAllComments1", resourceCulture);
            }
        }
        
        internal static string BackToAllItems {
            get {
                return ResourceManager.GetString("BackToAllItems", resourceCulture);
            }
        }
        
        internal static string BatchEdit_Alternative {
            get {
                return ResourceManager.GetString("BatchEdit_Alternative", resourceCulture);
            }
        }
        
        internal static string BatchEdit_Author {
            get {
                return ResourceManager.GetString("BatchEdit_Author", resourceCulture);
            }
        }
        
        internal static string BatchEdit_BackToItems {
            get {
                return ResourceManager.GetString("BatchEdit_BackToItems", resourceCulture);
            }
        }
        
        internal static string BatchEdit_Cancel {
            get {
                return ResourceManager.GetString("BatchEdit_Cancel", resourceCulture);
            }
        }
        
        internal static string BatchEdit_Category {
            get {
                return ResourceManager.GetString("BatchEdit_Category", resourceCulture);
            }
        }
        
        internal static string BatchEdit_CommonCategoriesAndTags {
            get {
                return ResourceManager.GetString("BatchEdit_CommonCategoriesAndTags", resourceCulture);
            }
        }
        
        internal static string BatchEdit_Description {
            get {
                return ResourceManager.GetString("BatchEdit_Description", resourceCulture);
            }
        }
        
        internal static string BatchEdit_FileNameRestrictions {
            get {
                return ResourceManager.GetString("BatchEdit_FileNameRestrictions", resourceCulture);
            }
        }
        
        internal static string BatchEdit_Height {
            get {
                return ResourceManager.GetString("BatchEdit_Height", resourceCulture);
            }
        }
        
        internal static string BatchEdit_Intro {
            get {
                return ResourceManager.GetString("BatchEdit_Intro", resourceCulture);
            }
        }
        
        internal static string BatchEdit_NextPage {
            get {
                return ResourceManager.GetString("BatchEdit_NextPage", resourceCulture);
            }
        }
        
        internal static string BatchEdit_Or {
            get {
                return ResourceManager.GetString("BatchEdit_Or", resourceCulture);
            }
        }
        
        internal static string BatchEdit_Preview {
            get {
                return ResourceManager.GetString("BatchEdit_Preview", resourceCulture);
            }
        }
        
        internal static string BatchEdit_PreviousPage {
            get {
                return ResourceManager.GetString("BatchEdit_PreviousPage", resourceCulture);
            }
        }
        
        internal static string BatchEdit_SaveChanges {
            get {
                return ResourceManager.GetString("BatchEdit_SaveChanges", resourceCulture);
            }
        }
        
        internal static string BatchEdit_Title {
            get {
                return ResourceManager.GetString("BatchEdit_Title", resourceCulture);
            }
        }
        
        internal static string BatchEdit_TitleEmpty {
            get {
                return ResourceManager.GetString("BatchEdit_TitleEmpty", resourceCulture);
            }
        }
        
        internal static string BatchEdit_Width {
            get {
                return ResourceManager.GetString("BatchEdit_Width", resourceCulture);
            }
        }
        
        internal static string BlogsEditCommandText {
            get {
                return ResourceManager.GetString("BlogsEditCommandText", resourceCulture);
            }
        }
        
        internal static string Boxes {
            get {
                return ResourceManager.GetString("Boxes", resourceCulture);
            }
        }
        
        internal static string BranchContent {
            get {
                return ResourceManager.GetString("BranchContent", resourceCulture);
            }
        }
        
        internal static string BrowseBy {
            get {
                return ResourceManager.GetString("BrowseBy", resourceCulture);
            }
        }
        
        internal static string Byte {
            get {
                return ResourceManager.GetString("Byte", resourceCulture);
            }
        }
        
        internal static string Bytes {
            get {
                return ResourceManager.GetString("Bytes", resourceCulture);
            }
        }
        
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        internal static string CannotConvertToDateTime {
            get {
                return ResourceManager.GetString("CannotConvertToDateTime", resourceCulture);
            }
        }
        
        internal static string CannotFindControl {
            get {
                return ResourceManager.GetString("CannotFindControl", resourceCulture);
            }
        }
        
        internal static string CannotFindControl1 {
            get {
                return ResourceManager.GetString("CannotFindControl1", resourceCulture);
            }
        }
        
        internal static string Categories {
            get {
                return ResourceManager.GetString("Categories", resourceCulture);
            }
        }
        
        internal static string Categories_Add {
            get {
                return ResourceManager.GetString("Categories_Add", resourceCulture);
            }
        }
        
        internal static string Categories_AddACategory {
            get {
                return ResourceManager.GetString("Categories_AddACategory", resourceCulture);
            }
        }
        
        internal static string Categories_AddSubcategory {
            get {
                return ResourceManager.GetString("Categories_AddSubcategory", resourceCulture);
            }
        }
        
        internal static string Categories_Categories {
            get {
                return ResourceManager.GetString("Categories_Categories", resourceCulture);
            }
        }
        
        internal static string Categories_Category {
            get {
                return ResourceManager.GetString("Categories_Category", resourceCulture);
            }
        }
        
        internal static string Categories_CategoryName {
            get {
                return ResourceManager.GetString("Categories_CategoryName", resourceCulture);
            }
        }
        
        internal static string Categories_CategoryNameEmpty {
            get {
                return ResourceManager.GetString("Categories_CategoryNameEmpty", resourceCulture);
            }
        }
        
        internal static string Categories_Close {
            get {
                return ResourceManager.GetString("Categories_Close", resourceCulture);
            }
        }
        
        internal static string Categories_Delete {
            get {
                return ResourceManager.GetString("Categories_Delete", resourceCulture);
            }
        }
        
        internal static string Categories_Edit {
            get {
                return ResourceManager.GetString("Categories_Edit", resourceCulture);
            }
        }
        
        internal static string Categories_EditThisCategory {
            get {
                return ResourceManager.GetString("Categories_EditThisCategory", resourceCulture);
            }
        }
        
        internal static string Categories_NewCategoryEmpty {
            get {
                return ResourceManager.GetString("Categories_NewCategoryEmpty", resourceCulture);
            }
        }
        
        internal static string Categories_NoCategories {
            get {
                return ResourceManager.GetString("Categories_NoCategories", resourceCulture);
            }
        }
        
        internal static string Categories_Or {
            get {
                return ResourceManager.GetString("Categories_Or", resourceCulture);
            }
        }
        
        internal static string Categories_Rename {
            get {
                return ResourceManager.GetString("Categories_Rename", resourceCulture);
            }
        }
        
        internal static string Categories_RenameThisCategory {
            get {
                return ResourceManager.GetString("Categories_RenameThisCategory", resourceCulture);
            }
        }
        
        internal static string Categories_SubcategoryName {
            get {
                return ResourceManager.GetString("Categories_SubcategoryName", resourceCulture);
            }
        }
        
        internal static string Categories_ThisCategoryIsSubcategoryOf {
            get {
                return ResourceManager.GetString("Categories_ThisCategoryIsSubcategoryOf", resourceCulture);
            }
        }
        
        internal static string Categories_Update {
            get {
                return ResourceManager.GetString("Categories_Update", resourceCulture);
            }
        }
        
        internal static string Categories_UpdateCategory {
            get {
                return ResourceManager.GetString("Categories_UpdateCategory", resourceCulture);
            }
        }
        
        internal static string CategoriesDescription {
            get {
                return ResourceManager.GetString("CategoriesDescription", resourceCulture);
            }
        }
        
        internal static string CategoriesDescription1 {
            get {
                return ResourceManager.GetString("CategoriesDescription1", resourceCulture);
            }
        }
        
        internal static string CategoriesList_Description {
            get {
                return ResourceManager.GetString("CategoriesList_Description", resourceCulture);
            }
        }
        
        internal static string CategoriesList_DisplayName {
            get {
                return ResourceManager.GetString("CategoriesList_DisplayName", resourceCulture);
            }
        }
        
        internal static string CategoriesTree_Description {
            get {
                return ResourceManager.GetString("CategoriesTree_Description", resourceCulture);
            }
        }
        
        internal static string CategoriesTree_DisplayName {
            get {
                return ResourceManager.GetString("CategoriesTree_DisplayName", resourceCulture);
            }
        }
        
        internal static string CategoriesView_Template_Desc {
            get {
                return ResourceManager.GetString("CategoriesView_Template_Desc", resourceCulture);
            }
        }
        
        internal static string Category {
            get {
                return ResourceManager.GetString("Category", resourceCulture);
            }
        }
        
        internal static string CategoryExists {
            get {
                return ResourceManager.GetString("CategoryExists", resourceCulture);
            }
        }
        
        internal static string CategoryName {
            get {
                return ResourceManager.GetString("CategoryName", resourceCulture);
            }
        }
        
        internal static string CategoryNameEmpty {
            get {
                return ResourceManager.GetString("CategoryNameEmpty", resourceCulture);
            }
        }
        
        internal static string ChangeLanguage {
            get {
                return ResourceManager.GetString("ChangeLanguage", resourceCulture);
            }
        }
        
        internal static string ChangePermissions {
            get {
                return ResourceManager.GetString("ChangePermissions", resourceCulture);
            }
        }
        
        internal static string ChangePermissions1 {
            get {
                return ResourceManager.GetString("ChangePermissions1", resourceCulture);
            }
        }
        
        internal static string ChangesContent {
            get {
                return ResourceManager.GetString("ChangesContent", resourceCulture);
            }
        }
        
        internal static string ChangeSettings {
            get {
                return ResourceManager.GetString("ChangeSettings", resourceCulture);
            }
        }
        
        internal static string ChangesWillNotBeSaved {
            get {
                return ResourceManager.GetString("ChangesWillNotBeSaved", resourceCulture);
            }
        }
        
        internal static string ChannelTitle {
            get {
                return ResourceManager.GetString("ChannelTitle", resourceCulture);
            }
        }
        
        internal static string CheckGenericContentFAQ {
            get {
                return ResourceManager.GetString("CheckGenericContentFAQ", resourceCulture);
            }
        }
        
        internal static string CheckGenericContentFAQ1 {
            get {
                return ResourceManager.GetString("CheckGenericContentFAQ1", resourceCulture);
            }
        }
        
        internal static string CheckGenericContentFAQ11 {
            get {
                return ResourceManager.GetString("CheckGenericContentFAQ11", resourceCulture);
            }
        }
        
        internal static string ClearAllChannels {
            get {
                return ResourceManager.GetString("ClearAllChannels", resourceCulture);
            }
        }
        
        internal static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        internal static string Cloud {
            get {
                return ResourceManager.GetString("Cloud", resourceCulture);
            }
        }
        
        internal static string CommandPanel_AllLibraries_Desc {
            get {
                return ResourceManager.GetString("CommandPanel_AllLibraries_Desc", resourceCulture);
            }
        }
        
        internal static string CommandPanel_Categories_Desc {
            get {
                return ResourceManager.GetString("CommandPanel_Categories_Desc", resourceCulture);
            }
        }
        
        internal static string CommandPanel_Categories_Desc1 {
            get {
                return ResourceManager.GetString("CommandPanel_Categories_Desc1", resourceCulture);
            }
        }
        
        internal static string CommandPanel_Commands_Description {
            get {
                return ResourceManager.GetString("CommandPanel_Commands_Description", resourceCulture);
            }
        }
        
        internal static string CommandPanel_Comments_Desc {
            get {
                return ResourceManager.GetString("CommandPanel_Comments_Desc", resourceCulture);
            }
        }
        
        internal static string CommandPanel_ContentItems_Desc {
            get {
                return ResourceManager.GetString("CommandPanel_ContentItems_Desc", resourceCulture);
            }
        }
        
        internal static string CommandPanel_ContentItems_Title {
            get {
                return ResourceManager.GetString("CommandPanel_ContentItems_Title", resourceCulture);
            }
        }
        
        internal static string CommandPanel_Permissions_Desc {
            get {
                return ResourceManager.GetString("CommandPanel_Permissions_Desc", resourceCulture);
            }
        }
        
        internal static string CommandPanel_Permissions_Desc1 {
            get {
                return ResourceManager.GetString("CommandPanel_Permissions_Desc1", resourceCulture);
            }
        }
        
        internal static string CommandPanel_Tags_Desc {
            get {
                return ResourceManager.GetString("CommandPanel_Tags_Desc", resourceCulture);
            }
        }
        
        internal static string CommandPanel_Title {
            get {
                return ResourceManager.GetString("CommandPanel_Title", resourceCulture);
            }
        }
        
        internal static string Comment {
            get {
                return ResourceManager.GetString("Comment", resourceCulture);
            }
        }
        
        internal static string CommentEmpty {
            get {
                return ResourceManager.GetString("CommentEmpty", resourceCulture);
            }
        }
        
        internal static string CommentMessageModeration {
            get {
                return ResourceManager.GetString("CommentMessageModeration", resourceCulture);
            }
        }
        
        internal static string Comments {
            get {
                return ResourceManager.GetString("Comments", resourceCulture);
            }
        }
        
        internal static string CommentSave_Message {
            get {
                return ResourceManager.GetString("CommentSave_Message", resourceCulture);
            }
        }
        
        internal static string CommentsDescription {
            get {
                return ResourceManager.GetString("CommentsDescription", resourceCulture);
            }
        }
        
        internal static string CommentsEdit_Template_Desc {
            get {
                return ResourceManager.GetString("CommentsEdit_Template_Desc", resourceCulture);
            }
        }
        
        internal static string CommentsList_Description {
            get {
                return ResourceManager.GetString("CommentsList_Description", resourceCulture);
            }
        }
        
        internal static string CommentsList_DisplayName {
            get {
                return ResourceManager.GetString("CommentsList_DisplayName", resourceCulture);
            }
        }
        
        internal static string CommentsList_Template_Desc {
            get {
                return ResourceManager.GetString("CommentsList_Template_Desc", resourceCulture);
            }
        }
        
        internal static string Content {
            get {
                return ResourceManager.GetString("Content", resourceCulture);
            }
        }
        
        internal static string ContentArchive_PassProviderWithURL {
            get {
                return ResourceManager.GetString("ContentArchive_PassProviderWithURL", resourceCulture);
            }
        }
        
        internal static string ContentDeleted {
            get {
                return ResourceManager.GetString("ContentDeleted", resourceCulture);
            }
        }
        
        internal static string ContentEmpty {
            get {
                return ResourceManager.GetString("ContentEmpty", resourceCulture);
            }
        }
        
        internal static string ContentIndexProvider_Description {
            get {
                return ResourceManager.GetString("ContentIndexProvider_Description", resourceCulture);
            }
        }
        
        internal static string ContentItem {
            get {
                return ResourceManager.GetString("ContentItem", resourceCulture);
            }
        }
        
        internal static string ContentItemArgumentNullException {
            get {
                return ResourceManager.GetString("ContentItemArgumentNullException", resourceCulture);
            }
        }
        
        internal static string ContentItemNew_Description {
            get {
                return ResourceManager.GetString("ContentItemNew_Description", resourceCulture);
            }
        }
        
        internal static string ContentItemNew_Title {
            get {
                return ResourceManager.GetString("ContentItemNew_Title", resourceCulture);
            }
        }
        
        internal static string ContentItems {
            get {
                return ResourceManager.GetString("ContentItems", resourceCulture);
            }
        }
        
        internal static string ContentItemsView_Template_Desc {
            get {
                return ResourceManager.GetString("ContentItemsView_Template_Desc", resourceCulture);
            }
        }
        
        internal static string ContentNotPublished {
            get {
                return ResourceManager.GetString("ContentNotPublished", resourceCulture);
            }
        }
        
        internal static string ContentView_AllowComments_Desc {
            get {
                return ResourceManager.GetString("ContentView_AllowComments_Desc", resourceCulture);
            }
        }
        
        internal static string ContentView_AllowCommentsModeration_Desc {
            get {
                return ResourceManager.GetString("ContentView_AllowCommentsModeration_Desc", resourceCulture);
            }
        }
        
        internal static string ContentView_AllowLinksToPrevNextItem_Desc {
            get {
                return ResourceManager.GetString("ContentView_AllowLinksToPrevNextItem_Desc", resourceCulture);
            }
        }
        
        internal static string ContentView_AllowPaging_Description {
            get {
                return ResourceManager.GetString("ContentView_AllowPaging_Description", resourceCulture);
            }
        }
        
        internal static string ContentView_BehaviorMode_Description {
            get {
                return ResourceManager.GetString("ContentView_BehaviorMode_Description", resourceCulture);
            }
        }
        
        internal static string ContentView_CategoryID_Desc {
            get {
                return ResourceManager.GetString("ContentView_CategoryID_Desc", resourceCulture);
            }
        }
        
        internal static string ContentView_CategoryKey_Desc {
            get {
                return ResourceManager.GetString("ContentView_CategoryKey_Desc", resourceCulture);
            }
        }
        
        internal static string ContentView_ContentItemKey_Desc {
            get {
                return ResourceManager.GetString("ContentView_ContentItemKey_Desc", resourceCulture);
            }
        }
        
        internal static string ContentView_ContentProviderKey_Desc {
            get {
                return ResourceManager.GetString("ContentView_ContentProviderKey_Desc", resourceCulture);
            }
        }
        
        internal static string ContentView_DateFrom_Description {
            get {
                return ResourceManager.GetString("ContentView_DateFrom_Description", resourceCulture);
            }
        }
        
        internal static string ContentView_DatesFormat_Desc {
            get {
                return ResourceManager.GetString("ContentView_DatesFormat_Desc", resourceCulture);
            }
        }
        
        internal static string ContentView_Description {
            get {
                return ResourceManager.GetString("ContentView_Description", resourceCulture);
            }
        }
        
        internal static string ContentView_DetailSettings_Description {
            get {
                return ResourceManager.GetString("ContentView_DetailSettings_Description", resourceCulture);
            }
        }
        
        internal static string ContentView_DisplayMode_Description {
            get {
                return ResourceManager.GetString("ContentView_DisplayMode_Description", resourceCulture);
            }
        }
        
        internal static string ContentView_DisplayName {
            get {
                return ResourceManager.GetString("ContentView_DisplayName", resourceCulture);
            }
        }
        
        internal static string ContentView_FilterExpression_Description {
            get {
                return ResourceManager.GetString("ContentView_FilterExpression_Description", resourceCulture);
            }
        }
        
        internal static string ContentView_ItemListUrl_Description {
            get {
                return ResourceManager.GetString("ContentView_ItemListUrl_Description", resourceCulture);
            }
        }
        
        internal static string ContentView_ItemsPerPage_Description {
            get {
                return ResourceManager.GetString("ContentView_ItemsPerPage_Description", resourceCulture);
            }
        }
        
        internal static string ContentView_MasterSettings_Description {
            get {
                return ResourceManager.GetString("ContentView_MasterSettings_Description", resourceCulture);
            }
        }
        
        internal static string ContentView_PageKey_Desc {
            get {
                return ResourceManager.GetString("ContentView_PageKey_Desc", resourceCulture);
            }
        }
        
        internal static string ContentView_PageMetaFields_Desc {
            get {
                return ResourceManager.GetString("ContentView_PageMetaFields_Desc", resourceCulture);
            }
        }
        
        internal static string ContentView_PageTitleFormat_Desc {
            get {
                return ResourceManager.GetString("ContentView_PageTitleFormat_Desc", resourceCulture);
            }
        }
        
        internal static string ContentView_ParentIDs_Description {
            get {
                return ResourceManager.GetString("ContentView_ParentIDs_Description", resourceCulture);
            }
        }
        
        internal static string ContentView_ProviderName_Description {
            get {
                return ResourceManager.GetString("ContentView_ProviderName_Description", resourceCulture);
            }
        }
        
        internal static string ContentView_SelectedItemId_Description {
            get {
                return ResourceManager.GetString("ContentView_SelectedItemId_Description", resourceCulture);
            }
        }
        
        internal static string ContentView_SetPageTitle_Desc {
            get {
                return ResourceManager.GetString("ContentView_SetPageTitle_Desc", resourceCulture);
            }
        }
        
        internal static string ContentView_SingleItemViewUrl_Description {
            get {
                return ResourceManager.GetString("ContentView_SingleItemViewUrl_Description", resourceCulture);
            }
        }
        
        internal static string ContentView_SortExpression_Description {
            get {
                return ResourceManager.GetString("ContentView_SortExpression_Description", resourceCulture);
            }
        }
        
        internal static string ContentView_SummarySettings_Description {
            get {
                return ResourceManager.GetString("ContentView_SummarySettings_Description", resourceCulture);
            }
        }
        
        internal static string ContentView_TagID_Desc {
            get {
                return ResourceManager.GetString("ContentView_TagID_Desc", resourceCulture);
            }
        }
        
        internal static string ContentView_TagItemKey_Desc {
            get {
                return ResourceManager.GetString("ContentView_TagItemKey_Desc", resourceCulture);
            }
        }
        
        internal static string ContentWasNotFound {
            get {
                return ResourceManager.GetString("ContentWasNotFound", resourceCulture);
            }
        }
        
        internal static string ControlMustBeRadEditor {
            get {
                return ResourceManager.GetString("ControlMustBeRadEditor", resourceCulture);
            }
        }
        
        internal static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        
        internal static string Created {
            get {
                return ResourceManager.GetString("Created", resourceCulture);
            }
        }
        
        internal static string CreatedDateFormat {
            get {
                return ResourceManager.GetString("CreatedDateFormat", resourceCulture);
            }
        }
        
        internal static string CreatedDateFormat1 {
            get {
                return ResourceManager.GetString("CreatedDateFormat1", resourceCulture);
            }
        }
        
        internal static string CreateLibrary {
            get {
                return ResourceManager.GetString("CreateLibrary", resourceCulture);
            }
        }
        
        internal static string CreateNewFirst {
            get {
                return ResourceManager.GetString("CreateNewFirst", resourceCulture);
            }
        }
        
        internal static string CreateNewItem {
            get {
                return ResourceManager.GetString("CreateNewItem", resourceCulture);
            }
        }
        
        internal static string CreateThisItem {
            get {
                return ResourceManager.GetString("CreateThisItem", resourceCulture);
            }
        }
        
        internal static string CreateYourFirstContent {
            get {
                return ResourceManager.GetString("CreateYourFirstContent", resourceCulture);
            }
        }
        
        internal static string CreateYourFirstContentTooltip {
            get {
                return ResourceManager.GetString("CreateYourFirstContentTooltip", resourceCulture);
            }
        }
        
        internal static string CustomLibraryTitle {
            get {
                return ResourceManager.GetString("CustomLibraryTitle", resourceCulture);
            }
        }
        
        internal static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        internal static string DateCreatedDataFormatString {
            get {
                return ResourceManager.GetString("DateCreatedDataFormatString", resourceCulture);
            }
        }
        
        internal static string DateCreatedDataFormatString1 {
            get {
                return ResourceManager.GetString("DateCreatedDataFormatString1", resourceCulture);
            }
        }
        
        internal static string DateFormatString {
            get {
                return ResourceManager.GetString("DateFormatString", resourceCulture);
            }
        }
        
        internal static string Decline {
            get {
                return ResourceManager.GetString("Decline", resourceCulture);
            }
        }
        
        internal static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        internal static string DeleteBulk {
            get {
                return ResourceManager.GetString("DeleteBulk", resourceCulture);
            }
        }
        
        internal static string DeleteToolTip {
            get {
                return ResourceManager.GetString("DeleteToolTip", resourceCulture);
            }
        }
        
        internal static string Deny {
            get {
                return ResourceManager.GetString("Deny", resourceCulture);
            }
        }
        
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        internal static string DescriptionInput {
            get {
                return ResourceManager.GetString("DescriptionInput", resourceCulture);
            }
        }
        
        internal static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        internal static string DisplayAs {
            get {
                return ResourceManager.GetString("DisplayAs", resourceCulture);
            }
        }
        
        internal static string DisplayMessage {
            get {
                return ResourceManager.GetString("DisplayMessage", resourceCulture);
            }
        }
        
        internal static string Document {
            get {
                return ResourceManager.GetString("Document", resourceCulture);
            }
        }
        
        internal static string DocumentLibraryTitle {
            get {
                return ResourceManager.GetString("DocumentLibraryTitle", resourceCulture);
            }
        }
        
        internal static string Documents {
            get {
                return ResourceManager.GetString("Documents", resourceCulture);
            }
        }
        
        internal static string DocumentsCountLabel {
            get {
                return ResourceManager.GetString("DocumentsCountLabel", resourceCulture);
            }
        }
        
        internal static string DoneMessage {
            get {
                return ResourceManager.GetString("DoneMessage", resourceCulture);
            }
        }
        
        internal static string Download {
            get {
                return ResourceManager.GetString("Download", resourceCulture);
            }
        }
        
        internal static string DownloadList_Description {
            get {
                return ResourceManager.GetString("DownloadList_Description", resourceCulture);
            }
        }
        
        internal static string DownloadList_DisplayName {
            get {
                return ResourceManager.GetString("DownloadList_DisplayName", resourceCulture);
            }
        }
        
        internal static string DownloadList_EnableFileDesc_Description {
            get {
                return ResourceManager.GetString("DownloadList_EnableFileDesc_Description", resourceCulture);
            }
        }
        
        internal static string DownloadList_EnableFileDownloadLink_Description {
            get {
                return ResourceManager.GetString("DownloadList_EnableFileDownloadLink_Description", resourceCulture);
            }
        }
        
        internal static string DownloadList_EnableFileExtension_Description {
            get {
                return ResourceManager.GetString("DownloadList_EnableFileExtension_Description", resourceCulture);
            }
        }
        
        internal static string DownloadList_EnableFileSize_Description {
            get {
                return ResourceManager.GetString("DownloadList_EnableFileSize_Description", resourceCulture);
            }
        }
        
        internal static string DownloadListDesigner_Desc {
            get {
                return ResourceManager.GetString("DownloadListDesigner_Desc", resourceCulture);
            }
        }
        
        internal static string Draft {
            get {
                return ResourceManager.GetString("Draft", resourceCulture);
            }
        }
        
        internal static string DuplicateItem {
            get {
                return ResourceManager.GetString("DuplicateItem", resourceCulture);
            }
        }
        
        internal static string DuplicateLibrary {
            get {
                return ResourceManager.GetString("DuplicateLibrary", resourceCulture);
            }
        }
        
        internal static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        internal static string EditFAQ {
            get {
                return ResourceManager.GetString("EditFAQ", resourceCulture);
            }
        }
        
        internal static string EditorOptions {
            get {
                return ResourceManager.GetString("EditorOptions", resourceCulture);
            }
        }
        
        internal static string EditorTools {
            get {
                return ResourceManager.GetString("EditorTools", resourceCulture);
            }
        }
        
        internal static string EditThisCategory {
            get {
                return ResourceManager.GetString("EditThisCategory", resourceCulture);
            }
        }
        
        internal static string EditThisItem {
            get {
                return ResourceManager.GetString("EditThisItem", resourceCulture);
            }
        }
        
        internal static string edtr_AbsolutePosition {
            get {
                return ResourceManager.GetString("edtr_AbsolutePosition", resourceCulture);
            }
        }
        
        internal static string edtr_Copy {
            get {
                return ResourceManager.GetString("edtr_Copy", resourceCulture);
            }
        }
        
        internal static string edtr_Cut {
            get {
                return ResourceManager.GetString("edtr_Cut", resourceCulture);
            }
        }
        
        internal static string edtr_DocumentManager {
            get {
                return ResourceManager.GetString("edtr_DocumentManager", resourceCulture);
            }
        }
        
        internal static string edtr_FindAndReplace {
            get {
                return ResourceManager.GetString("edtr_FindAndReplace", resourceCulture);
            }
        }
        
        internal static string edtr_FlashManager {
            get {
                return ResourceManager.GetString("edtr_FlashManager", resourceCulture);
            }
        }
        
        internal static string edtr_HyperlinkManager {
            get {
                return ResourceManager.GetString("edtr_HyperlinkManager", resourceCulture);
            }
        }
        
        internal static string edtr_ImageManager {
            get {
                return ResourceManager.GetString("edtr_ImageManager", resourceCulture);
            }
        }
        
        internal static string edtr_ImageMapEditor {
            get {
                return ResourceManager.GetString("edtr_ImageMapEditor", resourceCulture);
            }
        }
        
        internal static string edtr_InsertToolbar {
            get {
                return ResourceManager.GetString("edtr_InsertToolbar", resourceCulture);
            }
        }
        
        internal static string edtr_LinkManager {
            get {
                return ResourceManager.GetString("edtr_LinkManager", resourceCulture);
            }
        }
        
        internal static string edtr_MainToolbar {
            get {
                return ResourceManager.GetString("edtr_MainToolbar", resourceCulture);
            }
        }
        
        internal static string edtr_MediaManager {
            get {
                return ResourceManager.GetString("edtr_MediaManager", resourceCulture);
            }
        }
        
        internal static string edtr_Modules {
            get {
                return ResourceManager.GetString("edtr_Modules", resourceCulture);
            }
        }
        
        internal static string edtr_Paste {
            get {
                return ResourceManager.GetString("edtr_Paste", resourceCulture);
            }
        }
        
        internal static string edtr_PasteAsHtml {
            get {
                return ResourceManager.GetString("edtr_PasteAsHtml", resourceCulture);
            }
        }
        
        internal static string edtr_PasteFromWord {
            get {
                return ResourceManager.GetString("edtr_PasteFromWord", resourceCulture);
            }
        }
        
        internal static string edtr_PasteFromWordNoFontsNoSizes {
            get {
                return ResourceManager.GetString("edtr_PasteFromWordNoFontsNoSizes", resourceCulture);
            }
        }
        
        internal static string edtr_PastePlainText {
            get {
                return ResourceManager.GetString("edtr_PastePlainText", resourceCulture);
            }
        }
        
        internal static string edtr_Redo {
            get {
                return ResourceManager.GetString("edtr_Redo", resourceCulture);
            }
        }
        
        internal static string edtr_SpellCheck {
            get {
                return ResourceManager.GetString("edtr_SpellCheck", resourceCulture);
            }
        }
        
        internal static string edtr_TemplateManager {
            get {
                return ResourceManager.GetString("edtr_TemplateManager", resourceCulture);
            }
        }
        
        internal static string edtr_Undo {
            get {
                return ResourceManager.GetString("edtr_Undo", resourceCulture);
            }
        }
        
        internal static string edtr_Unlink {
            get {
                return ResourceManager.GetString("edtr_Unlink", resourceCulture);
            }
        }
        
        internal static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        internal static string Embed {
            get {
                return ResourceManager.GetString("Embed", resourceCulture);
            }
        }
        
        internal static string EmptyTagAdd {
            get {
                return ResourceManager.GetString("EmptyTagAdd", resourceCulture);
            }
        }
        
        internal static string EndLineMessage {
            get {
                return ResourceManager.GetString("EndLineMessage", resourceCulture);
            }
        }
        
        internal static string EnterContent {
            get {
                return ResourceManager.GetString("EnterContent", resourceCulture);
            }
        }
        
        internal static string ExistingUploadErrors {
            get {
                return ResourceManager.GetString("ExistingUploadErrors", resourceCulture);
            }
        }
        
        internal static string ExplanationText {
            get {
                return ResourceManager.GetString("ExplanationText", resourceCulture);
            }
        }
        
        internal static string ExploreGenericContent {
            get {
                return ResourceManager.GetString("ExploreGenericContent", resourceCulture);
            }
        }
        
        internal static string ExploreLibrary {
            get {
                return ResourceManager.GetString("ExploreLibrary", resourceCulture);
            }
        }
        
        internal static string ExploreModule {
            get {
                return ResourceManager.GetString("ExploreModule", resourceCulture);
            }
        }
        
        internal static string FeedSavedSuccessfully {
            get {
                return ResourceManager.GetString("FeedSavedSuccessfully", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_AllowPaging {
            get {
                return ResourceManager.GetString("FileListDesigner_AllowPaging", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_Author {
            get {
                return ResourceManager.GetString("FileListDesigner_Author", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_Description {
            get {
                return ResourceManager.GetString("FileListDesigner_Description", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_DescriptionList {
            get {
                return ResourceManager.GetString("FileListDesigner_DescriptionList", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_DescriptionTable {
            get {
                return ResourceManager.GetString("FileListDesigner_DescriptionTable", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_Display {
            get {
                return ResourceManager.GetString("FileListDesigner_Display", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_DisplayAllFiles {
            get {
                return ResourceManager.GetString("FileListDesigner_DisplayAllFiles", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_DisplaySpecificFiles {
            get {
                return ResourceManager.GetString("FileListDesigner_DisplaySpecificFiles", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_DownloadLink {
            get {
                return ResourceManager.GetString("FileListDesigner_DownloadLink", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_Extension {
            get {
                return ResourceManager.GetString("FileListDesigner_Extension", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_FileListSettings {
            get {
                return ResourceManager.GetString("FileListDesigner_FileListSettings", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_FilesPerPage {
            get {
                return ResourceManager.GetString("FileListDesigner_FilesPerPage", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_ForEveryFileDisplay {
            get {
                return ResourceManager.GetString("FileListDesigner_ForEveryFileDisplay", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_HowToDisplayFileList {
            get {
                return ResourceManager.GetString("FileListDesigner_HowToDisplayFileList", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_LayoutTemplate_Desc {
            get {
                return ResourceManager.GetString("FileListDesigner_LayoutTemplate_Desc", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_List {
            get {
                return ResourceManager.GetString("FileListDesigner_List", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_PagingSettings {
            get {
                return ResourceManager.GetString("FileListDesigner_PagingSettings", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_SelectedMode {
            get {
                return ResourceManager.GetString("FileListDesigner_SelectedMode", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_SelectedModeList {
            get {
                return ResourceManager.GetString("FileListDesigner_SelectedModeList", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_SelectedModeTable {
            get {
                return ResourceManager.GetString("FileListDesigner_SelectedModeTable", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_Size {
            get {
                return ResourceManager.GetString("FileListDesigner_Size", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_Table {
            get {
                return ResourceManager.GetString("FileListDesigner_Table", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_Tags {
            get {
                return ResourceManager.GetString("FileListDesigner_Tags", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_Title {
            get {
                return ResourceManager.GetString("FileListDesigner_Title", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_UploadDate {
            get {
                return ResourceManager.GetString("FileListDesigner_UploadDate", resourceCulture);
            }
        }
        
        internal static string FileListDesigner_WhichFilesToDisplay {
            get {
                return ResourceManager.GetString("FileListDesigner_WhichFilesToDisplay", resourceCulture);
            }
        }
        
        internal static string FilesLower {
            get {
                return ResourceManager.GetString("FilesLower", resourceCulture);
            }
        }
        
        internal static string FileTooBig {
            get {
                return ResourceManager.GetString("FileTooBig", resourceCulture);
            }
        }
        
        internal static string FileType {
            get {
                return ResourceManager.GetString("FileType", resourceCulture);
            }
        }
        
        internal static string Folder {
            get {
                return ResourceManager.GetString("Folder", resourceCulture);
            }
        }
        
        internal static string For {
            get {
                return ResourceManager.GetString("For", resourceCulture);
            }
        }
        
        internal static string For1 {
            get {
                return ResourceManager.GetString("For1", resourceCulture);
            }
        }
        
        internal static string ForAllLanguages {
            get {
                return ResourceManager.GetString("ForAllLanguages", resourceCulture);
            }
        }
        
        internal static string FullStory {
            get {
                return ResourceManager.GetString("FullStory", resourceCulture);
            }
        }
        
        internal static string Gallery_AllowLinksToNextAndPrev_Description {
            get {
                return ResourceManager.GetString("Gallery_AllowLinksToNextAndPrev_Description", resourceCulture);
            }
        }
        
        internal static string Gallery_AllowThumbsToNextAndPrev_Description {
            get {
                return ResourceManager.GetString("Gallery_AllowThumbsToNextAndPrev_Description", resourceCulture);
            }
        }
        
        internal static string Gallery_Author {
            get {
                return ResourceManager.GetString("Gallery_Author", resourceCulture);
            }
        }
        
        internal static string Gallery_DateFormatString {
            get {
                return ResourceManager.GetString("Gallery_DateFormatString", resourceCulture);
            }
        }
        
        internal static string Gallery_Description {
            get {
                return ResourceManager.GetString("Gallery_Description", resourceCulture);
            }
        }
        
        internal static string Gallery_DisplayName {
            get {
                return ResourceManager.GetString("Gallery_DisplayName", resourceCulture);
            }
        }
        
        internal static string Gallery_GalleryTemplateMode_Description {
            get {
                return ResourceManager.GetString("Gallery_GalleryTemplateMode_Description", resourceCulture);
            }
        }
        
        internal static string Gallery_GoBack {
            get {
                return ResourceManager.GetString("Gallery_GoBack", resourceCulture);
            }
        }
        
        internal static string Gallery_LightBoxItemTemplatePath_Description {
            get {
                return ResourceManager.GetString("Gallery_LightBoxItemTemplatePath_Description", resourceCulture);
            }
        }
        
        internal static string Gallery_LightBoxListTemplatePath_Description {
            get {
                return ResourceManager.GetString("Gallery_LightBoxListTemplatePath_Description", resourceCulture);
            }
        }
        
        internal static string Gallery_ListViewItemTemplatePath_Description {
            get {
                return ResourceManager.GetString("Gallery_ListViewItemTemplatePath_Description", resourceCulture);
            }
        }
        
        internal static string Gallery_ListViewTemplatePath_Description {
            get {
                return ResourceManager.GetString("Gallery_ListViewTemplatePath_Description", resourceCulture);
            }
        }
        
        internal static string Gallery_NextPage {
            get {
                return ResourceManager.GetString("Gallery_NextPage", resourceCulture);
            }
        }
        
        internal static string Gallery_OnePerPageTemplatePath_Description {
            get {
                return ResourceManager.GetString("Gallery_OnePerPageTemplatePath_Description", resourceCulture);
            }
        }
        
        internal static string Gallery_ParentIDs_Description {
            get {
                return ResourceManager.GetString("Gallery_ParentIDs_Description", resourceCulture);
            }
        }
        
        internal static string Gallery_PreviousPage {
            get {
                return ResourceManager.GetString("Gallery_PreviousPage", resourceCulture);
            }
        }
        
        internal static string Gallery_SimpleListTemplatePath_Description {
            get {
                return ResourceManager.GetString("Gallery_SimpleListTemplatePath_Description", resourceCulture);
            }
        }
        
        internal static string Gallery_Tags {
            get {
                return ResourceManager.GetString("Gallery_Tags", resourceCulture);
            }
        }
        
        internal static string Gallery_ThumbnailMaxSize_Description {
            get {
                return ResourceManager.GetString("Gallery_ThumbnailMaxSize_Description", resourceCulture);
            }
        }
        
        internal static string Gallery_UploadDate {
            get {
                return ResourceManager.GetString("Gallery_UploadDate", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_AllowPaging {
            get {
                return ResourceManager.GetString("GalleryDesigner_AllowPaging", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_Author {
            get {
                return ResourceManager.GetString("GalleryDesigner_Author", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_BigImageAndList {
            get {
                return ResourceManager.GetString("GalleryDesigner_BigImageAndList", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_DescriptionLightbox {
            get {
                return ResourceManager.GetString("GalleryDesigner_DescriptionLightbox", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_DescriptionListDetailsView {
            get {
                return ResourceManager.GetString("GalleryDesigner_DescriptionListDetailsView", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_DescriptionSimple {
            get {
                return ResourceManager.GetString("GalleryDesigner_DescriptionSimple", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_DescriptionSimpleOnePerPage {
            get {
                return ResourceManager.GetString("GalleryDesigner_DescriptionSimpleOnePerPage", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_Display {
            get {
                return ResourceManager.GetString("GalleryDesigner_Display", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_DisplayAllImages {
            get {
                return ResourceManager.GetString("GalleryDesigner_DisplayAllImages", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_DisplaySpecificImages {
            get {
                return ResourceManager.GetString("GalleryDesigner_DisplaySpecificImages", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_ForEveryImageDisplay {
            get {
                return ResourceManager.GetString("GalleryDesigner_ForEveryImageDisplay", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_ForEveryThumbDisplay {
            get {
                return ResourceManager.GetString("GalleryDesigner_ForEveryThumbDisplay", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_GallerySettings {
            get {
                return ResourceManager.GetString("GalleryDesigner_GallerySettings", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_HowToDisplayGallery {
            get {
                return ResourceManager.GetString("GalleryDesigner_HowToDisplayGallery", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_ImageTitle {
            get {
                return ResourceManager.GetString("GalleryDesigner_ImageTitle", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_InFullSizeImagePageDisplay {
            get {
                return ResourceManager.GetString("GalleryDesigner_InFullSizeImagePageDisplay", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_LayoutTemplate_Desc {
            get {
                return ResourceManager.GetString("GalleryDesigner_LayoutTemplate_Desc", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_Lightbox {
            get {
                return ResourceManager.GetString("GalleryDesigner_Lightbox", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_LinksToPrevAndNextImage {
            get {
                return ResourceManager.GetString("GalleryDesigner_LinksToPrevAndNextImage", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_ListDetailsView {
            get {
                return ResourceManager.GetString("GalleryDesigner_ListDetailsView", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_MaxThumbSize {
            get {
                return ResourceManager.GetString("GalleryDesigner_MaxThumbSize", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_Px {
            get {
                return ResourceManager.GetString("GalleryDesigner_Px", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_SelectedMode {
            get {
                return ResourceManager.GetString("GalleryDesigner_SelectedMode", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_SelectedModeImageAndList {
            get {
                return ResourceManager.GetString("GalleryDesigner_SelectedModeImageAndList", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_SelectedModeLightbox {
            get {
                return ResourceManager.GetString("GalleryDesigner_SelectedModeLightbox", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_SelectedModeListDetailsView {
            get {
                return ResourceManager.GetString("GalleryDesigner_SelectedModeListDetailsView", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_SelectedModeSimple {
            get {
                return ResourceManager.GetString("GalleryDesigner_SelectedModeSimple", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_SelectedModeSimpleOnePerPage {
            get {
                return ResourceManager.GetString("GalleryDesigner_SelectedModeSimpleOnePerPage", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_Simple {
            get {
                return ResourceManager.GetString("GalleryDesigner_Simple", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_SimpleOnePerPage {
            get {
                return ResourceManager.GetString("GalleryDesigner_SimpleOnePerPage", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_Tags {
            get {
                return ResourceManager.GetString("GalleryDesigner_Tags", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_ThumbsListSettings {
            get {
                return ResourceManager.GetString("GalleryDesigner_ThumbsListSettings", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_ThumbsPerPage {
            get {
                return ResourceManager.GetString("GalleryDesigner_ThumbsPerPage", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_UploadDate {
            get {
                return ResourceManager.GetString("GalleryDesigner_UploadDate", resourceCulture);
            }
        }
        
        internal static string GalleryDesigner_WhichImagesToDisplay {
            get {
                return ResourceManager.GetString("GalleryDesigner_WhichImagesToDisplay", resourceCulture);
            }
        }
        
        internal static string GBytes {
            get {
                return ResourceManager.GetString("GBytes", resourceCulture);
            }
        }
        
        internal static string GenCntDesigner_LayoutTemplate_Desc {
            get {
                return ResourceManager.GetString("GenCntDesigner_LayoutTemplate_Desc", resourceCulture);
            }
        }
        
        internal static string GenCntDesigner_LayoutTemplatePath_Desc {
            get {
                return ResourceManager.GetString("GenCntDesigner_LayoutTemplatePath_Desc", resourceCulture);
            }
        }
        
        internal static string GenCntDesigner_Warning {
            get {
                return ResourceManager.GetString("GenCntDesigner_Warning", resourceCulture);
            }
        }
        
        internal static string GenericContent_Description {
            get {
                return ResourceManager.GetString("GenericContent_Description", resourceCulture);
            }
        }
        
        internal static string GenericContent_DisplayName {
            get {
                return ResourceManager.GetString("GenericContent_DisplayName", resourceCulture);
            }
        }
        
        internal static string GenericContentCategoriesFAQText {
            get {
                return ResourceManager.GetString("GenericContentCategoriesFAQText", resourceCulture);
            }
        }
        
        internal static string GenericContentEditCommandText {
            get {
                return ResourceManager.GetString("GenericContentEditCommandText", resourceCulture);
            }
        }
        
        internal static string GenericContentFAQ {
            get {
                return ResourceManager.GetString("GenericContentFAQ", resourceCulture);
            }
        }
        
        internal static string GenericContentSettingsSaved {
            get {
                return ResourceManager.GetString("GenericContentSettingsSaved", resourceCulture);
            }
        }
        
        internal static string GenericContentSettingsTitle {
            get {
                return ResourceManager.GetString("GenericContentSettingsTitle", resourceCulture);
            }
        }
        
        internal static string GenericContentTagsFAQText {
            get {
                return ResourceManager.GetString("GenericContentTagsFAQText", resourceCulture);
            }
        }
        
        internal static string GoBack {
            get {
                return ResourceManager.GetString("GoBack", resourceCulture);
            }
        }
        
        internal static string GroupOperations {
            get {
                return ResourceManager.GetString("GroupOperations", resourceCulture);
            }
        }
        
        internal static string Groups {
            get {
                return ResourceManager.GetString("Groups", resourceCulture);
            }
        }
        
        internal static string Hidden {
            get {
                return ResourceManager.GetString("Hidden", resourceCulture);
            }
        }
        
        internal static string Hide {
            get {
                return ResourceManager.GetString("Hide", resourceCulture);
            }
        }
        
        internal static string HideBulk {
            get {
                return ResourceManager.GetString("HideBulk", resourceCulture);
            }
        }
        
        internal static string History {
            get {
                return ResourceManager.GetString("History", resourceCulture);
            }
        }
        
        internal static string HowToOrganizeVideos {
            get {
                return ResourceManager.GetString("HowToOrganizeVideos", resourceCulture);
            }
        }
        
        internal static string Image {
            get {
                return ResourceManager.GetString("Image", resourceCulture);
            }
        }
        
        internal static string ImageGalleryDesigner_Desc {
            get {
                return ResourceManager.GetString("ImageGalleryDesigner_Desc", resourceCulture);
            }
        }
        
        internal static string ImageLibraryTitle {
            get {
                return ResourceManager.GetString("ImageLibraryTitle", resourceCulture);
            }
        }
        
        internal static string Images {
            get {
                return ResourceManager.GetString("Images", resourceCulture);
            }
        }
        
        internal static string ImagesCountLabel {
            get {
                return ResourceManager.GetString("ImagesCountLabel", resourceCulture);
            }
        }
        
        internal static string ImagesLower {
            get {
                return ResourceManager.GetString("ImagesLower", resourceCulture);
            }
        }
        
        internal static string InsufficientPermissions {
            get {
                return ResourceManager.GetString("InsufficientPermissions", resourceCulture);
            }
        }
        
        internal static string InsufficientPermissionsForModule {
            get {
                return ResourceManager.GetString("InsufficientPermissionsForModule", resourceCulture);
            }
        }
        
        internal static string InsufficientRightsForNewContent {
            get {
                return ResourceManager.GetString("InsufficientRightsForNewContent", resourceCulture);
            }
        }
        
        internal static string InvalidContentId {
            get {
                return ResourceManager.GetString("InvalidContentId", resourceCulture);
            }
        }
        
        internal static string InvalidDefaultValue {
            get {
                return ResourceManager.GetString("InvalidDefaultValue", resourceCulture);
            }
        }
        
        internal static string InvalidEmail {
            get {
                return ResourceManager.GetString("InvalidEmail", resourceCulture);
            }
        }
        
        internal static string InvalidExtension {
            get {
                return ResourceManager.GetString("InvalidExtension", resourceCulture);
            }
        }
        
        internal static string InvalidFieldName {
            get {
                return ResourceManager.GetString("InvalidFieldName", resourceCulture);
            }
        }
        
        internal static string InvalidFileExtension {
            get {
                return ResourceManager.GetString("InvalidFileExtension", resourceCulture);
            }
        }
        
        internal static string InvalidIMetaSearchInfo {
            get {
                return ResourceManager.GetString("InvalidIMetaSearchInfo", resourceCulture);
            }
        }
        
        internal static string InvalidMeatFieldControl {
            get {
                return ResourceManager.GetString("InvalidMeatFieldControl", resourceCulture);
            }
        }
        
        internal static string InvalidMetaKeys {
            get {
                return ResourceManager.GetString("InvalidMetaKeys", resourceCulture);
            }
        }
        
        internal static string InvalidStringFormat {
            get {
                return ResourceManager.GetString("InvalidStringFormat", resourceCulture);
            }
        }
        
        internal static string IP {
            get {
                return ResourceManager.GetString("IP", resourceCulture);
            }
        }
        
        internal static string IsEditingContent {
            get {
                return ResourceManager.GetString("IsEditingContent", resourceCulture);
            }
        }
        
        internal static string ItemContainerArgumentNullException {
            get {
                return ResourceManager.GetString("ItemContainerArgumentNullException", resourceCulture);
            }
        }
        
        internal static string ItemDeleted {
            get {
                return ResourceManager.GetString("ItemDeleted", resourceCulture);
            }
        }
        
        internal static string ItemDeleteMsg {
            get {
                return ResourceManager.GetString("ItemDeleteMsg", resourceCulture);
            }
        }
        
        internal static string ItemEdit_AdditionalInfo {
            get {
                return ResourceManager.GetString("ItemEdit_AdditionalInfo", resourceCulture);
            }
        }
        
        internal static string ItemEdit_AdditionalInfoNote {
            get {
                return ResourceManager.GetString("ItemEdit_AdditionalInfoNote", resourceCulture);
            }
        }
        
        internal static string ItemEdit_AlternativeText {
            get {
                return ResourceManager.GetString("ItemEdit_AlternativeText", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Author {
            get {
                return ResourceManager.GetString("ItemEdit_Author", resourceCulture);
            }
        }
        
        internal static string ItemEdit_BackToAllItems {
            get {
                return ResourceManager.GetString("ItemEdit_BackToAllItems", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Cancel {
            get {
                return ResourceManager.GetString("ItemEdit_Cancel", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Category {
            get {
                return ResourceManager.GetString("ItemEdit_Category", resourceCulture);
            }
        }
        
        internal static string ItemEdit_ChangeLanguage {
            get {
                return ResourceManager.GetString("ItemEdit_ChangeLanguage", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Comments {
            get {
                return ResourceManager.GetString("ItemEdit_Comments", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Content {
            get {
                return ResourceManager.GetString("ItemEdit_Content", resourceCulture);
            }
        }
        
        internal static string ItemEdit_ContentEmpty {
            get {
                return ResourceManager.GetString("ItemEdit_ContentEmpty", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Date {
            get {
                return ResourceManager.GetString("ItemEdit_Date", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Description {
            get {
                return ResourceManager.GetString("ItemEdit_Description", resourceCulture);
            }
        }
        
        internal static string ItemEdit_DescriptionInput {
            get {
                return ResourceManager.GetString("ItemEdit_DescriptionInput", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Details {
            get {
                return ResourceManager.GetString("ItemEdit_Details", resourceCulture);
            }
        }
        
        internal static string ItemEdit_DocumentDescription {
            get {
                return ResourceManager.GetString("ItemEdit_DocumentDescription", resourceCulture);
            }
        }

        internal static string ItemEdit_DownloadTheDocument
        {
            get
            {
                return ResourceManager.GetString("ItemEdit_DownloadTheDocument", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Edit {
            get {
                return ResourceManager.GetString("ItemEdit_Edit", resourceCulture);
            }
        }
        
        internal static string ItemEdit_EditThisItem {
            get {
                return ResourceManager.GetString("ItemEdit_EditThisItem", resourceCulture);
            }
        }
        
        internal static string ItemEdit_ErrorHeight {
            get {
                return ResourceManager.GetString("ItemEdit_ErrorHeight", resourceCulture);
            }
        }
        
        internal static string ItemEdit_ErrorWidth {
            get {
                return ResourceManager.GetString("ItemEdit_ErrorWidth", resourceCulture);
            }
        }
        
        internal static string ItemEdit_ExampleAlternativeText {
            get {
                return ResourceManager.GetString("ItemEdit_ExampleAlternativeText", resourceCulture);
            }
        }
        
        internal static string ItemEdit_ExampleAuthor {
            get {
                return ResourceManager.GetString("ItemEdit_ExampleAuthor", resourceCulture);
            }
        }
        
        internal static string ItemEdit_ExampleDocumentDescription {
            get {
                return ResourceManager.GetString("ItemEdit_ExampleDocumentDescription", resourceCulture);
            }
        }
        
        internal static string ItemEdit_FileNameRestrictions {
            get {
                return ResourceManager.GetString("ItemEdit_FileNameRestrictions", resourceCulture);
            }
        }
        
        internal static string ItemEdit_FileSize {
            get {
                return ResourceManager.GetString("ItemEdit_FileSize", resourceCulture);
            }
        }
        
        internal static string ItemEdit_FullSize {
            get {
                return ResourceManager.GetString("ItemEdit_FullSize", resourceCulture);
            }
        }
        
        internal static string ItemEdit_GenericContentFAQ {
            get {
                return ResourceManager.GetString("ItemEdit_GenericContentFAQ", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Height {
            get {
                return ResourceManager.GetString("ItemEdit_Height", resourceCulture);
            }
        }
        
        internal static string ItemEdit_History {
            get {
                return ResourceManager.GetString("ItemEdit_History", resourceCulture);
            }
        }
        
        internal static string ItemEdit_IsEditingContent {
            get {
                return ResourceManager.GetString("ItemEdit_IsEditingContent", resourceCulture);
            }
        }
        
        internal static string ItemEdit_ItemVersions {
            get {
                return ResourceManager.GetString("ItemEdit_ItemVersions", resourceCulture);
            }
        }
        
        internal static string ItemEdit_MandatoryFields {
            get {
                return ResourceManager.GetString("ItemEdit_MandatoryFields", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Modifier {
            get {
                return ResourceManager.GetString("ItemEdit_Modifier", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Name {
            get {
                return ResourceManager.GetString("ItemEdit_Name", resourceCulture);
            }
        }
        
        internal static string ItemEdit_NameEmpty {
            get {
                return ResourceManager.GetString("ItemEdit_NameEmpty", resourceCulture);
            }
        }
        
        internal static string ItemEdit_NameInput {
            get {
                return ResourceManager.GetString("ItemEdit_NameInput", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Or {
            get {
                return ResourceManager.GetString("ItemEdit_Or", resourceCulture);
            }
        }
        
        internal static string ItemEdit_PostVersions {
            get {
                return ResourceManager.GetString("ItemEdit_PostVersions", resourceCulture);
            }
        }
        
        internal static string ItemEdit_PublicationDate {
            get {
                return ResourceManager.GetString("ItemEdit_PublicationDate", resourceCulture);
            }
        }
        
        internal static string ItemEdit_PublicationSettings {
            get {
                return ResourceManager.GetString("ItemEdit_PublicationSettings", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Px {
            get {
                return ResourceManager.GetString("ItemEdit_Px", resourceCulture);
            }
        }
        
        internal static string ItemEdit_ReUpload {
            get {
                return ResourceManager.GetString("ItemEdit_ReUpload", resourceCulture);
            }
        }
        
        internal static string ItemEdit_ReUploadImage {
            get {
                return ResourceManager.GetString("ItemEdit_ReUploadImage", resourceCulture);
            }
        }
        
        internal static string ItemEdit_ReUploadItem {
            get {
                return ResourceManager.GetString("ItemEdit_ReUploadItem", resourceCulture);
            }
        }
        
        internal static string ItemEdit_ReUploadNewThumbnail {
            get {
                return ResourceManager.GetString("ItemEdit_ReUploadNewThumbnail", resourceCulture);
            }
        }
        
        internal static string ItemEdit_ReUploadThumbnail {
            get {
                return ResourceManager.GetString("ItemEdit_ReUploadThumbnail", resourceCulture);
            }
        }
        
        internal static string ItemEdit_ReUploadVideo {
            get {
                return ResourceManager.GetString("ItemEdit_ReUploadVideo", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Rollback {
            get {
                return ResourceManager.GetString("ItemEdit_Rollback", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Save {
            get {
                return ResourceManager.GetString("ItemEdit_Save", resourceCulture);
            }
        }
        
        internal static string ItemEdit_SaveChanges {
            get {
                return ResourceManager.GetString("ItemEdit_SaveChanges", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Tags {
            get {
                return ResourceManager.GetString("ItemEdit_Tags", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Title {
            get {
                return ResourceManager.GetString("ItemEdit_Title", resourceCulture);
            }
        }
        
        internal static string ItemEdit_TitleEmpty {
            get {
                return ResourceManager.GetString("ItemEdit_TitleEmpty", resourceCulture);
            }
        }
        
        internal static string ItemEdit_TitleInput {
            get {
                return ResourceManager.GetString("ItemEdit_TitleInput", resourceCulture);
            }
        }
        
        internal static string ItemEdit_UploadLabel {
            get {
                return ResourceManager.GetString("ItemEdit_UploadLabel", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Version {
            get {
                return ResourceManager.GetString("ItemEdit_Version", resourceCulture);
            }
        }
        
        internal static string ItemEdit_VersionDateFormat {
            get {
                return ResourceManager.GetString("ItemEdit_VersionDateFormat", resourceCulture);
            }
        }
        
        internal static string ItemEdit_View {
            get {
                return ResourceManager.GetString("ItemEdit_View", resourceCulture);
            }
        }
        
        internal static string ItemEdit_ViewOriginal {
            get {
                return ResourceManager.GetString("ItemEdit_ViewOriginal", resourceCulture);
            }
        }
        
        internal static string ItemEdit_Width {
            get {
                return ResourceManager.GetString("ItemEdit_Width", resourceCulture);
            }
        }
        
        internal static string ItemHistory_BackToAllItems {
            get {
                return ResourceManager.GetString("ItemHistory_BackToAllItems", resourceCulture);
            }
        }
        
        internal static string ItemHistory_Date {
            get {
                return ResourceManager.GetString("ItemHistory_Date", resourceCulture);
            }
        }
        
        internal static string ItemHistory_Description {
            get {
                return ResourceManager.GetString("ItemHistory_Description", resourceCulture);
            }
        }
        
        internal static string ItemHistory_Edit {
            get {
                return ResourceManager.GetString("ItemHistory_Edit", resourceCulture);
            }
        }
        
        internal static string ItemHistory_History {
            get {
                return ResourceManager.GetString("ItemHistory_History", resourceCulture);
            }
        }
        
        internal static string ItemHistory_IsEditingContent {
            get {
                return ResourceManager.GetString("ItemHistory_IsEditingContent", resourceCulture);
            }
        }
        
        internal static string ItemHistory_ItemVersions {
            get {
                return ResourceManager.GetString("ItemHistory_ItemVersions", resourceCulture);
            }
        }
        
        internal static string ItemHistory_Modifier {
            get {
                return ResourceManager.GetString("ItemHistory_Modifier", resourceCulture);
            }
        }
        
        internal static string ItemHistory_Rollback {
            get {
                return ResourceManager.GetString("ItemHistory_Rollback", resourceCulture);
            }
        }
        
        internal static string ItemHistory_Version {
            get {
                return ResourceManager.GetString("ItemHistory_Version", resourceCulture);
            }
        }
        
        internal static string ItemHistory_VersionDateFormat {
            get {
                return ResourceManager.GetString("ItemHistory_VersionDateFormat", resourceCulture);
            }
        }
        
        internal static string ItemHistory_View {
            get {
                return ResourceManager.GetString("ItemHistory_View", resourceCulture);
            }
        }
        
        internal static string ItemList_All {
            get {
                return ResourceManager.GetString("ItemList_All", resourceCulture);
            }
        }
        
        internal static string ItemList_AllContentItems {
            get {
                return ResourceManager.GetString("ItemList_AllContentItems", resourceCulture);
            }
        }
        
        internal static string ItemList_AreYouSure_Delete {
            get {
                return ResourceManager.GetString("ItemList_AreYouSure_Delete", resourceCulture);
            }
        }
        
        internal static string ItemList_Author {
            get {
                return ResourceManager.GetString("ItemList_Author", resourceCulture);
            }
        }
        
        internal static string ItemList_BatchEdit {
            get {
                return ResourceManager.GetString("ItemList_BatchEdit", resourceCulture);
            }
        }
        
        internal static string ItemList_CheckGenericContentFAQ {
            get {
                return ResourceManager.GetString("ItemList_CheckGenericContentFAQ", resourceCulture);
            }
        }
        
        internal static string ItemList_Created {
            get {
                return ResourceManager.GetString("ItemList_Created", resourceCulture);
            }
        }
        
        internal static string ItemList_CreateNewItem {
            get {
                return ResourceManager.GetString("ItemList_CreateNewItem", resourceCulture);
            }
        }
        
        internal static string ItemList_CreateYourFirstContent {
            get {
                return ResourceManager.GetString("ItemList_CreateYourFirstContent", resourceCulture);
            }
        }
        
        internal static string ItemList_CreateYourFirstContentImage {
            get {
                return ResourceManager.GetString("ItemList_CreateYourFirstContentImage", resourceCulture);
            }
        }
        
        internal static string ItemList_CreateYourFirstContentImageTooltip {
            get {
                return ResourceManager.GetString("ItemList_CreateYourFirstContentImageTooltip", resourceCulture);
            }
        }
        
        internal static string ItemList_CreateYourFirstContentTooltip {
            get {
                return ResourceManager.GetString("ItemList_CreateYourFirstContentTooltip", resourceCulture);
            }
        }
        
        internal static string ItemList_DateFormat {
            get {
                return ResourceManager.GetString("ItemList_DateFormat", resourceCulture);
            }
        }
        
        internal static string ItemList_Delete {
            get {
                return ResourceManager.GetString("ItemList_Delete", resourceCulture);
            }
        }
        
        internal static string ItemList_DeleteLibrary {
            get {
                return ResourceManager.GetString("ItemList_DeleteLibrary", resourceCulture);
            }
        }
        
        internal static string ItemList_Description {
            get {
                return ResourceManager.GetString("ItemList_Description", resourceCulture);
            }
        }
        
        internal static string ItemList_Download {
            get {
                return ResourceManager.GetString("ItemList_Download", resourceCulture);
            }
        }
        
        internal static string ItemList_Edit {
            get {
                return ResourceManager.GetString("ItemList_Edit", resourceCulture);
            }
        }
        
        internal static string ItemList_FileType {
            get {
                return ResourceManager.GetString("ItemList_FileType", resourceCulture);
            }
        }
        
        internal static string ItemList_For {
            get {
                return ResourceManager.GetString("ItemList_For", resourceCulture);
            }
        }
        
        internal static string ItemList_Library {
            get {
                return ResourceManager.GetString("ItemList_Library", resourceCulture);
            }
        }
        
        internal static string ItemList_LinkToItem {
            get {
                return ResourceManager.GetString("ItemList_LinkToItem", resourceCulture);
            }
        }
        
        internal static string ItemList_LinkToThisItem {
            get {
                return ResourceManager.GetString("ItemList_LinkToThisItem", resourceCulture);
            }
        }
        
        internal static string ItemList_List {
            get {
                return ResourceManager.GetString("ItemList_List", resourceCulture);
            }
        }
        
        internal static string ItemList_Modified {
            get {
                return ResourceManager.GetString("ItemList_Modified", resourceCulture);
            }
        }
        
        internal static string ItemList_Move {
            get {
                return ResourceManager.GetString("ItemList_Move", resourceCulture);
            }
        }
        
        internal static string ItemList_Name {
            get {
                return ResourceManager.GetString("ItemList_Name", resourceCulture);
            }
        }
        
        internal static string ItemList_NextPage {
            get {
                return ResourceManager.GetString("ItemList_NextPage", resourceCulture);
            }
        }
        
        internal static string ItemList_NoContent {
            get {
                return ResourceManager.GetString("ItemList_NoContent", resourceCulture);
            }
        }
        
        internal static string ItemList_None {
            get {
                return ResourceManager.GetString("ItemList_None", resourceCulture);
            }
        }
        
        internal static string ItemList_Or {
            get {
                return ResourceManager.GetString("ItemList_Or", resourceCulture);
            }
        }
        
        internal static string ItemList_Owner {
            get {
                return ResourceManager.GetString("ItemList_Owner", resourceCulture);
            }
        }
        
        internal static string ItemList_PermissionsFAQ {
            get {
                return ResourceManager.GetString("ItemList_PermissionsFAQ", resourceCulture);
            }
        }
        
        internal static string ItemList_PreviousPage {
            get {
                return ResourceManager.GetString("ItemList_PreviousPage", resourceCulture);
            }
        }
        
        internal static string ItemList_Search {
            get {
                return ResourceManager.GetString("ItemList_Search", resourceCulture);
            }
        }
        
        internal static string ItemList_SearchItemsBy {
            get {
                return ResourceManager.GetString("ItemList_SearchItemsBy", resourceCulture);
            }
        }
        
        internal static string ItemList_Select {
            get {
                return ResourceManager.GetString("ItemList_Select", resourceCulture);
            }
        }
        
        internal static string ItemList_SelectForGroupOperation {
            get {
                return ResourceManager.GetString("ItemList_SelectForGroupOperation", resourceCulture);
            }
        }
        
        internal static string ItemList_Status {
            get {
                return ResourceManager.GetString("ItemList_Status", resourceCulture);
            }
        }
        
        internal static string ItemList_Thumbnails {
            get {
                return ResourceManager.GetString("ItemList_Thumbnails", resourceCulture);
            }
        }
        
        internal static string ItemList_TitlesAndTags {
            get {
                return ResourceManager.GetString("ItemList_TitlesAndTags", resourceCulture);
            }
        }
        
        internal static string ItemList_ToAnotherLibrary {
            get {
                return ResourceManager.GetString("ItemList_ToAnotherLibrary", resourceCulture);
            }
        }
        
        internal static string ItemList_Type {
            get {
                return ResourceManager.GetString("ItemList_Type", resourceCulture);
            }
        }
        
        internal static string ItemList_UploadedOn {
            get {
                return ResourceManager.GetString("ItemList_UploadedOn", resourceCulture);
            }
        }
        
        internal static string ItemList_View {
            get {
                return ResourceManager.GetString("ItemList_View", resourceCulture);
            }
        }
        
        internal static string ItemNotFound {
            get {
                return ResourceManager.GetString("ItemNotFound", resourceCulture);
            }
        }
        
        internal static string ItemNotFound1 {
            get {
                return ResourceManager.GetString("ItemNotFound1", resourceCulture);
            }
        }
        
        internal static string ItemPreview_BackToAllItems {
            get {
                return ResourceManager.GetString("ItemPreview_BackToAllItems", resourceCulture);
            }
        }
        
        internal static string ItemPreview_ChangeLanguage {
            get {
                return ResourceManager.GetString("ItemPreview_ChangeLanguage", resourceCulture);
            }
        }
        
        internal static string ItemPreview_Details {
            get {
                return ResourceManager.GetString("ItemPreview_Details", resourceCulture);
            }
        }
        
        internal static string ItemPreview_Edit {
            get {
                return ResourceManager.GetString("ItemPreview_Edit", resourceCulture);
            }
        }
        
        internal static string ItemPreview_EditThisItem {
            get {
                return ResourceManager.GetString("ItemPreview_EditThisItem", resourceCulture);
            }
        }
        
        internal static string ItemPreview_GenericContentFAQ {
            get {
                return ResourceManager.GetString("ItemPreview_GenericContentFAQ", resourceCulture);
            }
        }
        
        internal static string ItemPreview_History {
            get {
                return ResourceManager.GetString("ItemPreview_History", resourceCulture);
            }
        }
        
        internal static string ItemPreview_IsEditingContent {
            get {
                return ResourceManager.GetString("ItemPreview_IsEditingContent", resourceCulture);
            }
        }
        
        internal static string ItemPreview_View {
            get {
                return ResourceManager.GetString("ItemPreview_View", resourceCulture);
            }
        }
        
        internal static string Items {
            get {
                return ResourceManager.GetString("Items", resourceCulture);
            }
        }
        
        internal static string Items_Author {
            get {
                return ResourceManager.GetString("Items_Author", resourceCulture);
            }
        }
        
        internal static string Items_DateFormatString {
            get {
                return ResourceManager.GetString("Items_DateFormatString", resourceCulture);
            }
        }
        
        internal static string Items_Download {
            get {
                return ResourceManager.GetString("Items_Download", resourceCulture);
            }
        }
        
        internal static string Items_Extension {
            get {
                return ResourceManager.GetString("Items_Extension", resourceCulture);
            }
        }
        
        internal static string Items_File {
            get {
                return ResourceManager.GetString("Items_File", resourceCulture);
            }
        }
        
        internal static string Items_GoBack {
            get {
                return ResourceManager.GetString("Items_GoBack", resourceCulture);
            }
        }
        
        internal static string Items_NextPage {
            get {
                return ResourceManager.GetString("Items_NextPage", resourceCulture);
            }
        }
        
        internal static string Items_PreviousPage {
            get {
                return ResourceManager.GetString("Items_PreviousPage", resourceCulture);
            }
        }
        
        internal static string Items_Size {
            get {
                return ResourceManager.GetString("Items_Size", resourceCulture);
            }
        }
        
        internal static string Items_Tags {
            get {
                return ResourceManager.GetString("Items_Tags", resourceCulture);
            }
        }
        
        internal static string Items_Title {
            get {
                return ResourceManager.GetString("Items_Title", resourceCulture);
            }
        }
        
        internal static string Items_UploadDate {
            get {
                return ResourceManager.GetString("Items_UploadDate", resourceCulture);
            }
        }
        
        internal static string Items_UploadedOn {
            get {
                return ResourceManager.GetString("Items_UploadedOn", resourceCulture);
            }
        }
        
        internal static string ItemsDescription {
            get {
                return ResourceManager.GetString("ItemsDescription", resourceCulture);
            }
        }
        
        internal static string ItemsSelected {
            get {
                return ResourceManager.GetString("ItemsSelected", resourceCulture);
            }
        }
        
        internal static string ItemUpload_AllowedType {
            get {
                return ResourceManager.GetString("ItemUpload_AllowedType", resourceCulture);
            }
        }
        
        internal static string ItemUpload_Cancel {
            get {
                return ResourceManager.GetString("ItemUpload_Cancel", resourceCulture);
            }
        }
        
        internal static string ItemUpload_CancelAndGoBack {
            get {
                return ResourceManager.GetString("ItemUpload_CancelAndGoBack", resourceCulture);
            }
        }
        
        internal static string ItemUpload_CreateNewLibrary {
            get {
                return ResourceManager.GetString("ItemUpload_CreateNewLibrary", resourceCulture);
            }
        }
        
        internal static string ItemUpload_FilesNotUploaded {
            get {
                return ResourceManager.GetString("ItemUpload_FilesNotUploaded", resourceCulture);
            }
        }
        
        internal static string ItemUpload_InvalidExtensionRepeaterLabel {
            get {
                return ResourceManager.GetString("ItemUpload_InvalidExtensionRepeaterLabel", resourceCulture);
            }
        }
        
        internal static string ItemUpload_Mandatory {
            get {
                return ResourceManager.GetString("ItemUpload_Mandatory", resourceCulture);
            }
        }
        
        internal static string ItemUpload_MaxFileSizeRepeaterLabel {
            get {
                return ResourceManager.GetString("ItemUpload_MaxFileSizeRepeaterLabel", resourceCulture);
            }
        }
        
        internal static string ItemUpload_MaxFilesPerLibraryRepeaterLabel {
            get {
                return ResourceManager.GetString("ItemUpload_MaxFilesPerLibraryRepeaterLabel", resourceCulture);
            }
        }
        
        internal static string ItemUpload_MaxLibrarySizeRepeaterLabel {
            get {
                return ResourceManager.GetString("ItemUpload_MaxLibrarySizeRepeaterLabel", resourceCulture);
            }
        }
        
        internal static string ItemUpload_MaxSize {
            get {
                return ResourceManager.GetString("ItemUpload_MaxSize", resourceCulture);
            }
        }
        
        internal static string ItemUpload_NoFilesSelected {
            get {
                return ResourceManager.GetString("ItemUpload_NoFilesSelected", resourceCulture);
            }
        }
        
        internal static string ItemUpload_NotBrowseableImages {
            get {
                return ResourceManager.GetString("ItemUpload_NotBrowseableImages", resourceCulture);
            }
        }
        
        internal static string ItemUpload_Or {
            get {
                return ResourceManager.GetString("ItemUpload_Or", resourceCulture);
            }
        }
        
        internal static string ItemUpload_ProceedAnyway {
            get {
                return ResourceManager.GetString("ItemUpload_ProceedAnyway", resourceCulture);
            }
        }
        
        internal static string ItemUpload_SelectFiles {
            get {
                return ResourceManager.GetString("ItemUpload_SelectFiles", resourceCulture);
            }
        }
        
        internal static string ItemUpload_SelectLibrary {
            get {
                return ResourceManager.GetString("ItemUpload_SelectLibrary", resourceCulture);
            }
        }
        
        internal static string ItemUpload_UndoUpload {
            get {
                return ResourceManager.GetString("ItemUpload_UndoUpload", resourceCulture);
            }
        }
        
        internal static string ItemUpload_UnknownReasonRepeaterLabel {
            get {
                return ResourceManager.GetString("ItemUpload_UnknownReasonRepeaterLabel", resourceCulture);
            }
        }
        
        internal static string ItemUpload_Upload {
            get {
                return ResourceManager.GetString("ItemUpload_Upload", resourceCulture);
            }
        }
        
        internal static string ItemUpload_WhereToUpload {
            get {
                return ResourceManager.GetString("ItemUpload_WhereToUpload", resourceCulture);
            }
        }
        
        internal static string ItemUpload_zipLabel {
            get {
                return ResourceManager.GetString("ItemUpload_zipLabel", resourceCulture);
            }
        }
        
        internal static string ItemVersions {
            get {
                return ResourceManager.GetString("ItemVersions", resourceCulture);
            }
        }
        
        internal static string ITextControlNotImplemented {
            get {
                return ResourceManager.GetString("ITextControlNotImplemented", resourceCulture);
            }
        }
        
        internal static string JumpTo {
            get {
                return ResourceManager.GetString("JumpTo", resourceCulture);
            }
        }
        
        internal static string KBytes {
            get {
                return ResourceManager.GetString("KBytes", resourceCulture);
            }
        }
        
        internal static string LangVerEditCommandText {
            get {
                return ResourceManager.GetString("LangVerEditCommandText", resourceCulture);
            }
        }
        
        internal static string Less {
            get {
                return ResourceManager.GetString("Less", resourceCulture);
            }
        }
        
        internal static string Libraries {
            get {
                return ResourceManager.GetString("Libraries", resourceCulture);
            }
        }
        
        internal static string LibrariesCountLabel {
            get {
                return ResourceManager.GetString("LibrariesCountLabel", resourceCulture);
            }
        }
        
        internal static string Library {
            get {
                return ResourceManager.GetString("Library", resourceCulture);
            }
        }
        
        internal static string LibraryDeleted {
            get {
                return ResourceManager.GetString("LibraryDeleted", resourceCulture);
            }
        }
        
        internal static string LibraryDesigner_LayoutTemplate_Desc {
            get {
                return ResourceManager.GetString("LibraryDesigner_LayoutTemplate_Desc", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_BackToAllLibraries {
            get {
                return ResourceManager.GetString("LibraryEdit_BackToAllLibraries", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_CacheHead {
            get {
                return ResourceManager.GetString("LibraryEdit_CacheHead", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_CacheOptions {
            get {
                return ResourceManager.GetString("LibraryEdit_CacheOptions", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_Cancel {
            get {
                return ResourceManager.GetString("LibraryEdit_Cancel", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_Change {
            get {
                return ResourceManager.GetString("LibraryEdit_Change", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_CreateThisLibrary {
            get {
                return ResourceManager.GetString("LibraryEdit_CreateThisLibrary", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_Custom {
            get {
                return ResourceManager.GetString("LibraryEdit_Custom", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_Days {
            get {
                return ResourceManager.GetString("LibraryEdit_Days", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_DialogHeader {
            get {
                return ResourceManager.GetString("LibraryEdit_DialogHeader", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_EnableContentExpiration {
            get {
                return ResourceManager.GetString("LibraryEdit_EnableContentExpiration", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_EnableLastModification {
            get {
                return ResourceManager.GetString("LibraryEdit_EnableLastModification", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_ErrorLibraryName {
            get {
                return ResourceManager.GetString("LibraryEdit_ErrorLibraryName", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_ErrorLibrarySize {
            get {
                return ResourceManager.GetString("LibraryEdit_ErrorLibrarySize", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_ErrorLibraryType {
            get {
                return ResourceManager.GetString("LibraryEdit_ErrorLibraryType", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_ErrorMaxFiles {
            get {
                return ResourceManager.GetString("LibraryEdit_ErrorMaxFiles", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_ErrorMaxFileSize {
            get {
                return ResourceManager.GetString("LibraryEdit_ErrorMaxFileSize", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_Example {
            get {
                return ResourceManager.GetString("LibraryEdit_Example", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_ExampleExpirationTime {
            get {
                return ResourceManager.GetString("LibraryEdit_ExampleExpirationTime", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_ExampleKB {
            get {
                return ResourceManager.GetString("LibraryEdit_ExampleKB", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_ExampleTitle {
            get {
                return ResourceManager.GetString("LibraryEdit_ExampleTitle", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_ExpirationHead {
            get {
                return ResourceManager.GetString("LibraryEdit_ExpirationHead", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_ExpiresAfter {
            get {
                return ResourceManager.GetString("LibraryEdit_ExpiresAfter", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_ExpiresImmediately {
            get {
                return ResourceManager.GetString("LibraryEdit_ExpiresImmediately", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_ExpiresOn {
            get {
                return ResourceManager.GetString("LibraryEdit_ExpiresOn", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_Hours {
            get {
                return ResourceManager.GetString("LibraryEdit_Hours", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_ImDone {
            get {
                return ResourceManager.GetString("LibraryEdit_ImDone", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_Intro {
            get {
                return ResourceManager.GetString("LibraryEdit_Intro", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_LibrarySize {
            get {
                return ResourceManager.GetString("LibraryEdit_LibrarySize", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_MaxFiles {
            get {
                return ResourceManager.GetString("LibraryEdit_MaxFiles", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_MaxFileSize {
            get {
                return ResourceManager.GetString("LibraryEdit_MaxFileSize", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_Minutes {
            get {
                return ResourceManager.GetString("LibraryEdit_Minutes", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_MoreOptions {
            get {
                return ResourceManager.GetString("LibraryEdit_MoreOptions", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_Name {
            get {
                return ResourceManager.GetString("LibraryEdit_Name", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_Or {
            get {
                return ResourceManager.GetString("LibraryEdit_Or", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_ResetToDefaults {
            get {
                return ResourceManager.GetString("LibraryEdit_ResetToDefaults", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_SaveSettings {
            get {
                return ResourceManager.GetString("LibraryEdit_SaveSettings", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_SizeRestrictions {
            get {
                return ResourceManager.GetString("LibraryEdit_SizeRestrictions", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_Template_Desc {
            get {
                return ResourceManager.GetString("LibraryEdit_Template_Desc", resourceCulture);
            }
        }
        
        internal static string LibraryEdit_Type {
            get {
                return ResourceManager.GetString("LibraryEdit_Type", resourceCulture);
            }
        }
        
        internal static string LibraryItemBatchEdit_Template_Desc {
            get {
                return ResourceManager.GetString("LibraryItemBatchEdit_Template_Desc", resourceCulture);
            }
        }
        
        internal static string LibraryItemEdit_Template_Desc {
            get {
                return ResourceManager.GetString("LibraryItemEdit_Template_Desc", resourceCulture);
            }
        }
        
        internal static string LibraryItemHistory_Template_Desc {
            get {
                return ResourceManager.GetString("LibraryItemHistory_Template_Desc", resourceCulture);
            }
        }
        
        internal static string LibraryItemList_Template_Desc {
            get {
                return ResourceManager.GetString("LibraryItemList_Template_Desc", resourceCulture);
            }
        }
        
        internal static string LibraryItemPreview_Template_Desc {
            get {
                return ResourceManager.GetString("LibraryItemPreview_Template_Desc", resourceCulture);
            }
        }
        
        internal static string LibraryItemUpload_Template_Desc {
            get {
                return ResourceManager.GetString("LibraryItemUpload_Template_Desc", resourceCulture);
            }
        }
        
        internal static string LibraryListFAQ {
            get {
                return ResourceManager.GetString("LibraryListFAQ", resourceCulture);
            }
        }
        
        internal static string LibraryListView_Template_Desc {
            get {
                return ResourceManager.GetString("LibraryListView_Template_Desc", resourceCulture);
            }
        }
        
        internal static string LibraryMaxFilesReached {
            get {
                return ResourceManager.GetString("LibraryMaxFilesReached", resourceCulture);
            }
        }
        
        internal static string LibraryMaxSizeReached {
            get {
                return ResourceManager.GetString("LibraryMaxSizeReached", resourceCulture);
            }
        }
        
        internal static string LibraryNew_Template_Desc {
            get {
                return ResourceManager.GetString("LibraryNew_Template_Desc", resourceCulture);
            }
        }
        
        internal static string LibraryViewBase_EnableAuthorInList_Description {
            get {
                return ResourceManager.GetString("LibraryViewBase_EnableAuthorInList_Description", resourceCulture);
            }
        }
        
        internal static string LibraryViewBase_EnableAuthorInSingleItem_Description {
            get {
                return ResourceManager.GetString("LibraryViewBase_EnableAuthorInSingleItem_Description", resourceCulture);
            }
        }
        
        internal static string LibraryViewBase_EnableCategoriesInList_Description {
            get {
                return ResourceManager.GetString("LibraryViewBase_EnableCategoriesInList_Description", resourceCulture);
            }
        }
        
        internal static string LibraryViewBase_EnableCategoriesInSingleItem_Description {
            get {
                return ResourceManager.GetString("LibraryViewBase_EnableCategoriesInSingleItem_Description", resourceCulture);
            }
        }
        
        internal static string LibraryViewBase_EnableTagsInList_Description {
            get {
                return ResourceManager.GetString("LibraryViewBase_EnableTagsInList_Description", resourceCulture);
            }
        }
        
        internal static string LibraryViewBase_EnableTagsInSingleItem_Description {
            get {
                return ResourceManager.GetString("LibraryViewBase_EnableTagsInSingleItem_Description", resourceCulture);
            }
        }
        
        internal static string LibraryViewBase_EnableTitleInList_Description {
            get {
                return ResourceManager.GetString("LibraryViewBase_EnableTitleInList_Description", resourceCulture);
            }
        }
        
        internal static string LibraryViewBase_EnableTitleInSingleItem_Description {
            get {
                return ResourceManager.GetString("LibraryViewBase_EnableTitleInSingleItem_Description", resourceCulture);
            }
        }
        
        internal static string LibraryViewBase_EnableUploadDateInList_Description {
            get {
                return ResourceManager.GetString("LibraryViewBase_EnableUploadDateInList_Description", resourceCulture);
            }
        }
        
        internal static string LibraryViewBase_EnableUploadDateInSingleItem_Description {
            get {
                return ResourceManager.GetString("LibraryViewBase_EnableUploadDateInSingleItem_Description", resourceCulture);
            }
        }
        
        internal static string LibrayEditorFAQ {
            get {
                return ResourceManager.GetString("LibrayEditorFAQ", resourceCulture);
            }
        }
        
        internal static string LinkToItem {
            get {
                return ResourceManager.GetString("LinkToItem", resourceCulture);
            }
        }
        
        internal static string List {
            get {
                return ResourceManager.GetString("List", resourceCulture);
            }
        }
        
        internal static string LoadedFromDifferentProvider {
            get {
                return ResourceManager.GetString("LoadedFromDifferentProvider", resourceCulture);
            }
        }
        
        internal static string LockedBy {
            get {
                return ResourceManager.GetString("LockedBy", resourceCulture);
            }
        }
        
        internal static string LockedContent {
            get {
                return ResourceManager.GetString("LockedContent", resourceCulture);
            }
        }
        
        internal static string MakeVisible {
            get {
                return ResourceManager.GetString("MakeVisible", resourceCulture);
            }
        }
        
        internal static string MakeVisibleBulk {
            get {
                return ResourceManager.GetString("MakeVisibleBulk", resourceCulture);
            }
        }
        
        internal static string Manage {
            get {
                return ResourceManager.GetString("Manage", resourceCulture);
            }
        }
        
        internal static string MandatoryField {
            get {
                return ResourceManager.GetString("MandatoryField", resourceCulture);
            }
        }
        
        internal static string MandatoryFields {
            get {
                return ResourceManager.GetString("MandatoryFields", resourceCulture);
            }
        }
        
        internal static string Mange {
            get {
                return ResourceManager.GetString("Mange", resourceCulture);
            }
        }
        
        internal static string MarkAsReadBulk {
            get {
                return ResourceManager.GetString("MarkAsReadBulk", resourceCulture);
            }
        }
        
        internal static string MaxFileReached {
            get {
                return ResourceManager.GetString("MaxFileReached", resourceCulture);
            }
        }
        
        internal static string MBytes {
            get {
                return ResourceManager.GetString("MBytes", resourceCulture);
            }
        }
        
        internal static string Metadata {
            get {
                return ResourceManager.GetString("Metadata", resourceCulture);
            }
        }
        
        internal static string MetadataFieldInvalidCast {
            get {
                return ResourceManager.GetString("MetadataFieldInvalidCast", resourceCulture);
            }
        }
        
        internal static string MetaInstructions {
            get {
                return ResourceManager.GetString("MetaInstructions", resourceCulture);
            }
        }
        
        internal static string ModerateComments {
            get {
                return ResourceManager.GetString("ModerateComments", resourceCulture);
            }
        }
        
        internal static string Modifier {
            get {
                return ResourceManager.GetString("Modifier", resourceCulture);
            }
        }
        
        internal static string Modify {
            get {
                return ResourceManager.GetString("Modify", resourceCulture);
            }
        }
        
        internal static string ModuleDescription {
            get {
                return ResourceManager.GetString("ModuleDescription", resourceCulture);
            }
        }
        
        internal static string ModuleDescription1 {
            get {
                return ResourceManager.GetString("ModuleDescription1", resourceCulture);
            }
        }
        
        internal static string ModuleTitle {
            get {
                return ResourceManager.GetString("ModuleTitle", resourceCulture);
            }
        }
        
        internal static string More {
            get {
                return ResourceManager.GetString("More", resourceCulture);
            }
        }
        
        internal static string Move {
            get {
                return ResourceManager.GetString("Move", resourceCulture);
            }
        }
        
        internal static string MovieLibraryTitle {
            get {
                return ResourceManager.GetString("MovieLibraryTitle", resourceCulture);
            }
        }
        
        internal static string Movies {
            get {
                return ResourceManager.GetString("Movies", resourceCulture);
            }
        }
        
        internal static string Music {
            get {
                return ResourceManager.GetString("Music", resourceCulture);
            }
        }
        
        internal static string MusicLibraryTitle {
            get {
                return ResourceManager.GetString("MusicLibraryTitle", resourceCulture);
            }
        }
        
        internal static string MustBePositive {
            get {
                return ResourceManager.GetString("MustBePositive", resourceCulture);
            }
        }
        
        internal static string MustImplementIContent {
            get {
                return ResourceManager.GetString("MustImplementIContent", resourceCulture);
            }
        }
        
        internal static string MyTags {
            get {
                return ResourceManager.GetString("MyTags", resourceCulture);
            }
        }
        
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        internal static string NameCommentsEmpty {
            get {
                return ResourceManager.GetString("NameCommentsEmpty", resourceCulture);
            }
        }
        
        internal static string NameEmpty {
            get {
                return ResourceManager.GetString("NameEmpty", resourceCulture);
            }
        }
        
        internal static string NameInput {
            get {
                return ResourceManager.GetString("NameInput", resourceCulture);
            }
        }
        
        internal static string NegativeValueNotAllowed {
            get {
                return ResourceManager.GetString("NegativeValueNotAllowed", resourceCulture);
            }
        }
        
        internal static string NewCategoryEmpty {
            get {
                return ResourceManager.GetString("NewCategoryEmpty", resourceCulture);
            }
        }
        
        internal static string NewComments {
            get {
                return ResourceManager.GetString("NewComments", resourceCulture);
            }
        }
        
        internal static string NewItem {
            get {
                return ResourceManager.GetString("NewItem", resourceCulture);
            }
        }
        
        internal static string NewsEditCommandText {
            get {
                return ResourceManager.GetString("NewsEditCommandText", resourceCulture);
            }
        }
        
        internal static string NewTagEmpty {
            get {
                return ResourceManager.GetString("NewTagEmpty", resourceCulture);
            }
        }
        
        internal static string NextPage {
            get {
                return ResourceManager.GetString("NextPage", resourceCulture);
            }
        }
        
        internal static string NextPage1 {
            get {
                return ResourceManager.GetString("NextPage1", resourceCulture);
            }
        }
        
        internal static string NoCategories {
            get {
                return ResourceManager.GetString("NoCategories", resourceCulture);
            }
        }
        
        internal static string NoChannels {
            get {
                return ResourceManager.GetString("NoChannels", resourceCulture);
            }
        }
        
        internal static string NoComments {
            get {
                return ResourceManager.GetString("NoComments", resourceCulture);
            }
        }
        
        internal static string NoContent {
            get {
                return ResourceManager.GetString("NoContent", resourceCulture);
            }
        }
        
        internal static string NoCreatePermissions {
            get {
                return ResourceManager.GetString("NoCreatePermissions", resourceCulture);
            }
        }
        
        internal static string NoFileSelected {
            get {
                return ResourceManager.GetString("NoFileSelected", resourceCulture);
            }
        }
        
        internal static string NoImagesInGallery {
            get {
                return ResourceManager.GetString("NoImagesInGallery", resourceCulture);
            }
        }
        
        internal static string NoLibrariesCreated {
            get {
                return ResourceManager.GetString("NoLibrariesCreated", resourceCulture);
            }
        }
        
        internal static string NoLibrarySelected {
            get {
                return ResourceManager.GetString("NoLibrarySelected", resourceCulture);
            }
        }
        
        internal static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        internal static string NoResults {
            get {
                return ResourceManager.GetString("NoResults", resourceCulture);
            }
        }
        
        internal static string NoTags {
            get {
                return ResourceManager.GetString("NoTags", resourceCulture);
            }
        }
        
        internal static string NotBrowserImage {
            get {
                return ResourceManager.GetString("NotBrowserImage", resourceCulture);
            }
        }
        
        internal static string NotBrowserImageUpload {
            get {
                return ResourceManager.GetString("NotBrowserImageUpload", resourceCulture);
            }
        }
        
        internal static string NotInitialized {
            get {
                return ResourceManager.GetString("NotInitialized", resourceCulture);
            }
        }
        
        internal static string NotSupportedMimeType {
            get {
                return ResourceManager.GetString("NotSupportedMimeType", resourceCulture);
            }
        }
        
        internal static string NotSupportedType {
            get {
                return ResourceManager.GetString("NotSupportedType", resourceCulture);
            }
        }
        
        internal static string NotSynced {
            get {
                return ResourceManager.GetString("NotSynced", resourceCulture);
            }
        }
        
        internal static string NoValidType {
            get {
                return ResourceManager.GetString("NoValidType", resourceCulture);
            }
        }
        
        internal static string NoViddlerVideo {
            get {
                return ResourceManager.GetString("NoViddlerVideo", resourceCulture);
            }
        }
        
        internal static string NoZipFile {
            get {
                return ResourceManager.GetString("NoZipFile", resourceCulture);
            }
        }
        
        internal static string OneInstanceAllowed {
            get {
                return ResourceManager.GetString("OneInstanceAllowed", resourceCulture);
            }
        }
        
        internal static string Option1Text {
            get {
                return ResourceManager.GetString("Option1Text", resourceCulture);
            }
        }
        
        internal static string Option2Text {
            get {
                return ResourceManager.GetString("Option2Text", resourceCulture);
            }
        }
        
        internal static string Option3Text {
            get {
                return ResourceManager.GetString("Option3Text", resourceCulture);
            }
        }
        
        internal static string Or {
            get {
                return ResourceManager.GetString("Or", resourceCulture);
            }
        }
        
        internal static string Or1 {
            get {
                return ResourceManager.GetString("Or1", resourceCulture);
            }
        }
        
        internal static string OrChooseFromExistingTags {
            get {
                return ResourceManager.GetString("OrChooseFromExistingTags", resourceCulture);
            }
        }
        
        internal static string Owner {
            get {
                return ResourceManager.GetString("Owner", resourceCulture);
            }
        }
        
        internal static string OwnerNotSet {
            get {
                return ResourceManager.GetString("OwnerNotSet", resourceCulture);
            }
        }
        
        internal static string Pager_ItemCssClass {
            get {
                return ResourceManager.GetString("Pager_ItemCssClass", resourceCulture);
            }
        }
        
        internal static string Pager_LayoutTemplatePath {
            get {
                return ResourceManager.GetString("Pager_LayoutTemplatePath", resourceCulture);
            }
        }
        
        internal static string Pager_PageCount {
            get {
                return ResourceManager.GetString("Pager_PageCount", resourceCulture);
            }
        }
        
        internal static string Pager_PagesRange {
            get {
                return ResourceManager.GetString("Pager_PagesRange", resourceCulture);
            }
        }
        
        internal static string Pager_SelectedItemCssClass {
            get {
                return ResourceManager.GetString("Pager_SelectedItemCssClass", resourceCulture);
            }
        }
        
        internal static string Pager_SelectedPage {
            get {
                return ResourceManager.GetString("Pager_SelectedPage", resourceCulture);
            }
        }
        
        internal static string Paragraphs {
            get {
                return ResourceManager.GetString("Paragraphs", resourceCulture);
            }
        }
        
        internal static string ParentContent {
            get {
                return ResourceManager.GetString("ParentContent", resourceCulture);
            }
        }
        
        internal static string ParentContent1 {
            get {
                return ResourceManager.GetString("ParentContent1", resourceCulture);
            }
        }
        
        internal static string ParentItem {
            get {
                return ResourceManager.GetString("ParentItem", resourceCulture);
            }
        }
        
        internal static string PermaLink {
            get {
                return ResourceManager.GetString("PermaLink", resourceCulture);
            }
        }
        
        internal static string PermDenied {
            get {
                return ResourceManager.GetString("PermDenied", resourceCulture);
            }
        }
        
        internal static string Permissions {
            get {
                return ResourceManager.GetString("Permissions", resourceCulture);
            }
        }
        
        internal static string PermissionsChanged_Message {
            get {
                return ResourceManager.GetString("PermissionsChanged_Message", resourceCulture);
            }
        }
        
        internal static string PermissionsDescription {
            get {
                return ResourceManager.GetString("PermissionsDescription", resourceCulture);
            }
        }
        
        internal static string PermissionsFAQ {
            get {
                return ResourceManager.GetString("PermissionsFAQ", resourceCulture);
            }
        }
        
        internal static string PermissionsFAQ1 {
            get {
                return ResourceManager.GetString("PermissionsFAQ1", resourceCulture);
            }
        }
        
        internal static string PermissionsFAQText {
            get {
                return ResourceManager.GetString("PermissionsFAQText", resourceCulture);
            }
        }
        
        internal static string PermissionsView_Template_Desc {
            get {
                return ResourceManager.GetString("PermissionsView_Template_Desc", resourceCulture);
            }
        }
        
        internal static string Pixel {
            get {
                return ResourceManager.GetString("Pixel", resourceCulture);
            }
        }
        
        internal static string PopularityList {
            get {
                return ResourceManager.GetString("PopularityList", resourceCulture);
            }
        }
        
        internal static string PostComment {
            get {
                return ResourceManager.GetString("PostComment", resourceCulture);
            }
        }
        
        internal static string Posted {
            get {
                return ResourceManager.GetString("Posted", resourceCulture);
            }
        }
        
        internal static string Posted1 {
            get {
                return ResourceManager.GetString("Posted1", resourceCulture);
            }
        }
        
        internal static string PostedDateFormat {
            get {
                return ResourceManager.GetString("PostedDateFormat", resourceCulture);
            }
        }
        
        internal static string PostedDateFormat1 {
            get {
                return ResourceManager.GetString("PostedDateFormat1", resourceCulture);
            }
        }
        
        internal static string PostPage {
            get {
                return ResourceManager.GetString("PostPage", resourceCulture);
            }
        }
        
        internal static string Posts {
            get {
                return ResourceManager.GetString("Posts", resourceCulture);
            }
        }
        
        internal static string PostSettings {
            get {
                return ResourceManager.GetString("PostSettings", resourceCulture);
            }
        }
        
        internal static string PostsPerPage {
            get {
                return ResourceManager.GetString("PostsPerPage", resourceCulture);
            }
        }
        
        internal static string PostThisComment {
            get {
                return ResourceManager.GetString("PostThisComment", resourceCulture);
            }
        }
        
        internal static string PreviousPage {
            get {
                return ResourceManager.GetString("PreviousPage", resourceCulture);
            }
        }
        
        internal static string ProcesingFiles {
            get {
                return ResourceManager.GetString("ProcesingFiles", resourceCulture);
            }
        }
        
        internal static string Properties {
            get {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }
        
        internal static string ProviderNameDescr {
            get {
                return ResourceManager.GetString("ProviderNameDescr", resourceCulture);
            }
        }
        
        internal static string ProviderNull {
            get {
                return ResourceManager.GetString("ProviderNull", resourceCulture);
            }
        }
        
        internal static string ProvideValueForExpirationOption {
            get {
                return ResourceManager.GetString("ProvideValueForExpirationOption", resourceCulture);
            }
        }
        
        internal static string Publish {
            get {
                return ResourceManager.GetString("Publish", resourceCulture);
            }
        }
        
        internal static string Publish1 {
            get {
                return ResourceManager.GetString("Publish1", resourceCulture);
            }
        }
        
        internal static string Published {
            get {
                return ResourceManager.GetString("Published", resourceCulture);
            }
        }
        
        internal static string Read {
            get {
                return ResourceManager.GetString("Read", resourceCulture);
            }
        }
        
        internal static string Rename {
            get {
                return ResourceManager.GetString("Rename", resourceCulture);
            }
        }
        
        internal static string RenameTagEmpty {
            get {
                return ResourceManager.GetString("RenameTagEmpty", resourceCulture);
            }
        }
        
        internal static string RenameThisCategory {
            get {
                return ResourceManager.GetString("RenameThisCategory", resourceCulture);
            }
        }
        
        internal static string RenameThisTag {
            get {
                return ResourceManager.GetString("RenameThisTag", resourceCulture);
            }
        }
        
        internal static string ReportAsSpam {
            get {
                return ResourceManager.GetString("ReportAsSpam", resourceCulture);
            }
        }
        
        internal static string ReportAsSpam1 {
            get {
                return ResourceManager.GetString("ReportAsSpam1", resourceCulture);
            }
        }
        
        internal static string RequiredControlNotFound {
            get {
                return ResourceManager.GetString("RequiredControlNotFound", resourceCulture);
            }
        }
        
        internal static string Rollback {
            get {
                return ResourceManager.GetString("Rollback", resourceCulture);
            }
        }
        
        internal static string Rss {
            get {
                return ResourceManager.GetString("Rss", resourceCulture);
            }
        }
        
        internal static string RssChannelProvider_Description {
            get {
                return ResourceManager.GetString("RssChannelProvider_Description", resourceCulture);
            }
        }
        
        internal static string RssChannelProvider_Name {
            get {
                return ResourceManager.GetString("RssChannelProvider_Name", resourceCulture);
            }
        }
        
        internal static string RssContent_Description {
            get {
                return ResourceManager.GetString("RssContent_Description", resourceCulture);
            }
        }
        
        internal static string RssContent_DisplayName {
            get {
                return ResourceManager.GetString("RssContent_DisplayName", resourceCulture);
            }
        }
        
        internal static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        internal static string SaveBeforeSelectingAnotherRole {
            get {
                return ResourceManager.GetString("SaveBeforeSelectingAnotherRole", resourceCulture);
            }
        }
        
        internal static string SaveBeforeSelectingAnotherRole1 {
            get {
                return ResourceManager.GetString("SaveBeforeSelectingAnotherRole1", resourceCulture);
            }
        }
        
        internal static string SaveChanges {
            get {
                return ResourceManager.GetString("SaveChanges", resourceCulture);
            }
        }
        
        internal static string SaveLibrarySettings {
            get {
                return ResourceManager.GetString("SaveLibrarySettings", resourceCulture);
            }
        }
        
        internal static string SavePermissions {
            get {
                return ResourceManager.GetString("SavePermissions", resourceCulture);
            }
        }
        
        internal static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        internal static string SearchItemByLetter {
            get {
                return ResourceManager.GetString("SearchItemByLetter", resourceCulture);
            }
        }
        
        internal static string SearchItemsBy {
            get {
                return ResourceManager.GetString("SearchItemsBy", resourceCulture);
            }
        }
        
        internal static string SearchQueryResult {
            get {
                return ResourceManager.GetString("SearchQueryResult", resourceCulture);
            }
        }
        
        internal static string SearchResult {
            get {
                return ResourceManager.GetString("SearchResult", resourceCulture);
            }
        }
        
        internal static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }
        
        internal static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        internal static string SelectAllChannels {
            get {
                return ResourceManager.GetString("SelectAllChannels", resourceCulture);
            }
        }
        
        internal static string SelectAnItem {
            get {
                return ResourceManager.GetString("SelectAnItem", resourceCulture);
            }
        }
        
        internal static string SelectAProvider {
            get {
                return ResourceManager.GetString("SelectAProvider", resourceCulture);
            }
        }
        
        internal static string SelectARole {
            get {
                return ResourceManager.GetString("SelectARole", resourceCulture);
            }
        }
        
        internal static string SelectChannel {
            get {
                return ResourceManager.GetString("SelectChannel", resourceCulture);
            }
        }
        
        internal static string SelectCommand {
            get {
                return ResourceManager.GetString("SelectCommand", resourceCulture);
            }
        }
        
        internal static string SelectContentFrom {
            get {
                return ResourceManager.GetString("SelectContentFrom", resourceCulture);
            }
        }
        
        internal static string SelectContentFrom1 {
            get {
                return ResourceManager.GetString("SelectContentFrom1", resourceCulture);
            }
        }
        
        internal static string SelectContentInstructions {
            get {
                return ResourceManager.GetString("SelectContentInstructions", resourceCulture);
            }
        }
        
        internal static string SelectContentInstructions1 {
            get {
                return ResourceManager.GetString("SelectContentInstructions1", resourceCulture);
            }
        }
        
        internal static string Selected {
            get {
                return ResourceManager.GetString("Selected", resourceCulture);
            }
        }
        
        internal static string SelectedItem {
            get {
                return ResourceManager.GetString("SelectedItem", resourceCulture);
            }
        }
        
        internal static string SelectEditorAdvancedOptions {
            get {
                return ResourceManager.GetString("SelectEditorAdvancedOptions", resourceCulture);
            }
        }
        
        internal static string SelectEditorToobars {
            get {
                return ResourceManager.GetString("SelectEditorToobars", resourceCulture);
            }
        }
        
        internal static string SelectFeedProvider {
            get {
                return ResourceManager.GetString("SelectFeedProvider", resourceCulture);
            }
        }
        
        internal static string SelectLibraryAndFiles {
            get {
                return ResourceManager.GetString("SelectLibraryAndFiles", resourceCulture);
            }
        }
        
        internal static string SelectParentCategory {
            get {
                return ResourceManager.GetString("SelectParentCategory", resourceCulture);
            }
        }
        
        internal static string SelectRole {
            get {
                return ResourceManager.GetString("SelectRole", resourceCulture);
            }
        }
        
        internal static string SelectSharedContent {
            get {
                return ResourceManager.GetString("SelectSharedContent", resourceCulture);
            }
        }
        
        internal static string SelectSpecific {
            get {
                return ResourceManager.GetString("SelectSpecific", resourceCulture);
            }
        }
        
        internal static string SendForApproval {
            get {
                return ResourceManager.GetString("SendForApproval", resourceCulture);
            }
        }
        
        internal static string Sentences {
            get {
                return ResourceManager.GetString("Sentences", resourceCulture);
            }
        }
        
        internal static string ServerInternalError {
            get {
                return ResourceManager.GetString("ServerInternalError", resourceCulture);
            }
        }
        
        internal static string SetDetails {
            get {
                return ResourceManager.GetString("SetDetails", resourceCulture);
            }
        }
        
        internal static string SetFormat {
            get {
                return ResourceManager.GetString("SetFormat", resourceCulture);
            }
        }
        
        internal static string SetLabel {
            get {
                return ResourceManager.GetString("SetLabel", resourceCulture);
            }
        }
        
        internal static string SetLabelAndFormat {
            get {
                return ResourceManager.GetString("SetLabelAndFormat", resourceCulture);
            }
        }
        
        internal static string SetPermissionsForGenericContent {
            get {
                return ResourceManager.GetString("SetPermissionsForGenericContent", resourceCulture);
            }
        }
        
        internal static string SetPermissionsForLibrariesModule {
            get {
                return ResourceManager.GetString("SetPermissionsForLibrariesModule", resourceCulture);
            }
        }
        
        internal static string SetPermissionsForThisRole {
            get {
                return ResourceManager.GetString("SetPermissionsForThisRole", resourceCulture);
            }
        }
        
        internal static string SetPermissionsForThisRole1 {
            get {
                return ResourceManager.GetString("SetPermissionsForThisRole1", resourceCulture);
            }
        }
        
        internal static string SetSummary {
            get {
                return ResourceManager.GetString("SetSummary", resourceCulture);
            }
        }
        
        internal static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        internal static string ShareContent {
            get {
                return ResourceManager.GetString("ShareContent", resourceCulture);
            }
        }
        
        internal static string SharedContentWarning {
            get {
                return ResourceManager.GetString("SharedContentWarning", resourceCulture);
            }
        }
        
        internal static string ShareThisContent {
            get {
                return ResourceManager.GetString("ShareThisContent", resourceCulture);
            }
        }
        
        internal static string ShareThisItem {
            get {
                return ResourceManager.GetString("ShareThisItem", resourceCulture);
            }
        }
        
        internal static string SharingInstructions {
            get {
                return ResourceManager.GetString("SharingInstructions", resourceCulture);
            }
        }
        
        internal static string ShowAllLetters {
            get {
                return ResourceManager.GetString("ShowAllLetters", resourceCulture);
            }
        }
        
        internal static string ShowLastModifiedContents {
            get {
                return ResourceManager.GetString("ShowLastModifiedContents", resourceCulture);
            }
        }
        
        internal static string SomeText {
            get {
                return ResourceManager.GetString("SomeText", resourceCulture);
            }
        }
        
        internal static string Songs {
            get {
                return ResourceManager.GetString("Songs", resourceCulture);
            }
        }
        
        internal static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        internal static string SubcategoryEmpty {
            get {
                return ResourceManager.GetString("SubcategoryEmpty", resourceCulture);
            }
        }
        
        internal static string SubcategoryName {
            get {
                return ResourceManager.GetString("SubcategoryName", resourceCulture);
            }
        }
        
        internal static string SuccessfullCategoryDelete_Message {
            get {
                return ResourceManager.GetString("SuccessfullCategoryDelete_Message", resourceCulture);
            }
        }
        
        internal static string SuccessfullCategorySave_Message {
            get {
                return ResourceManager.GetString("SuccessfullCategorySave_Message", resourceCulture);
            }
        }
        
        internal static string SuccessfullCommentDelete_Message {
            get {
                return ResourceManager.GetString("SuccessfullCommentDelete_Message", resourceCulture);
            }
        }
        
        internal static string SuccessfullDelete_Message {
            get {
                return ResourceManager.GetString("SuccessfullDelete_Message", resourceCulture);
            }
        }
        
        internal static string SuccessfullDeleteName_Message {
            get {
                return ResourceManager.GetString("SuccessfullDeleteName_Message", resourceCulture);
            }
        }
        
        internal static string SuccessfullNewItem_Message {
            get {
                return ResourceManager.GetString("SuccessfullNewItem_Message", resourceCulture);
            }
        }
        
        internal static string SuccessfullNewItemName_Message {
            get {
                return ResourceManager.GetString("SuccessfullNewItemName_Message", resourceCulture);
            }
        }
        
        internal static string SuccessfullNewTag_Message {
            get {
                return ResourceManager.GetString("SuccessfullNewTag_Message", resourceCulture);
            }
        }
        
        internal static string SuccessfullRollback_Message {
            get {
                return ResourceManager.GetString("SuccessfullRollback_Message", resourceCulture);
            }
        }
        
        internal static string SuccessfullSave_Message {
            get {
                return ResourceManager.GetString("SuccessfullSave_Message", resourceCulture);
            }
        }
        
        internal static string SuccessfullSaveName_Message {
            get {
                return ResourceManager.GetString("SuccessfullSaveName_Message", resourceCulture);
            }
        }
        
        internal static string SuccessfullTagDelete_Message {
            get {
                return ResourceManager.GetString("SuccessfullTagDelete_Message", resourceCulture);
            }
        }
        
        internal static string SuccessfullTagRename_Message {
            get {
                return ResourceManager.GetString("SuccessfullTagRename_Message", resourceCulture);
            }
        }
        
        internal static string Summary {
            get {
                return ResourceManager.GetString("Summary", resourceCulture);
            }
        }
        
        internal static string Synced {
            get {
                return ResourceManager.GetString("Synced", resourceCulture);
            }
        }
        
        internal static string SynchronizeSelectedVideosFromViddler {
            get {
                return ResourceManager.GetString("SynchronizeSelectedVideosFromViddler", resourceCulture);
            }
        }
        
        internal static string Tag {
            get {
                return ResourceManager.GetString("Tag", resourceCulture);
            }
        }
        
        internal static string TagAlreadyExists {
            get {
                return ResourceManager.GetString("TagAlreadyExists", resourceCulture);
            }
        }
        
        internal static string TagCloud {
            get {
                return ResourceManager.GetString("TagCloud", resourceCulture);
            }
        }
        
        internal static string TagIDArgumentNullException {
            get {
                return ResourceManager.GetString("TagIDArgumentNullException", resourceCulture);
            }
        }
        
        internal static string Tags {
            get {
                return ResourceManager.GetString("Tags", resourceCulture);
            }
        }
        
        internal static string TagsDescription {
            get {
                return ResourceManager.GetString("TagsDescription", resourceCulture);
            }
        }
        
        internal static string TagsList_Description {
            get {
                return ResourceManager.GetString("TagsList_Description", resourceCulture);
            }
        }
        
        internal static string TagsList_DisplayName {
            get {
                return ResourceManager.GetString("TagsList_DisplayName", resourceCulture);
            }
        }
        
        internal static string TagsRepeaterArgumentNullException {
            get {
                return ResourceManager.GetString("TagsRepeaterArgumentNullException", resourceCulture);
            }
        }
        
        internal static string TagsView_Add {
            get {
                return ResourceManager.GetString("TagsView_Add", resourceCulture);
            }
        }
        
        internal static string TagsView_AddATag {
            get {
                return ResourceManager.GetString("TagsView_AddATag", resourceCulture);
            }
        }
        
        internal static string TagsView_AllTags {
            get {
                return ResourceManager.GetString("TagsView_AllTags", resourceCulture);
            }
        }
        
        internal static string TagsView_AlphabeticalList {
            get {
                return ResourceManager.GetString("TagsView_AlphabeticalList", resourceCulture);
            }
        }
        
        internal static string TagsView_Cancel {
            get {
                return ResourceManager.GetString("TagsView_Cancel", resourceCulture);
            }
        }
        
        internal static string TagsView_Delete {
            get {
                return ResourceManager.GetString("TagsView_Delete", resourceCulture);
            }
        }
        
        internal static string TagsView_MyTags {
            get {
                return ResourceManager.GetString("TagsView_MyTags", resourceCulture);
            }
        }
        
        internal static string TagsView_NewTagEmpty {
            get {
                return ResourceManager.GetString("TagsView_NewTagEmpty", resourceCulture);
            }
        }
        
        internal static string TagsView_NoTags {
            get {
                return ResourceManager.GetString("TagsView_NoTags", resourceCulture);
            }
        }
        
        internal static string TagsView_Or {
            get {
                return ResourceManager.GetString("TagsView_Or", resourceCulture);
            }
        }
        
        internal static string TagsView_PopularityList {
            get {
                return ResourceManager.GetString("TagsView_PopularityList", resourceCulture);
            }
        }
        
        internal static string TagsView_Rename {
            get {
                return ResourceManager.GetString("TagsView_Rename", resourceCulture);
            }
        }
        
        internal static string TagsView_RenameTagEmpty {
            get {
                return ResourceManager.GetString("TagsView_RenameTagEmpty", resourceCulture);
            }
        }
        
        internal static string TagsView_RenameThisTag {
            get {
                return ResourceManager.GetString("TagsView_RenameThisTag", resourceCulture);
            }
        }
        
        internal static string TagsView_TagCloud {
            get {
                return ResourceManager.GetString("TagsView_TagCloud", resourceCulture);
            }
        }
        
        internal static string TagsView_Template_Desc {
            get {
                return ResourceManager.GetString("TagsView_Template_Desc", resourceCulture);
            }
        }
        
        internal static string TagsView_ViewTagsAs {
            get {
                return ResourceManager.GetString("TagsView_ViewTagsAs", resourceCulture);
            }
        }
        
        internal static string ThisCategoryIsSubcategoryOf {
            get {
                return ResourceManager.GetString("ThisCategoryIsSubcategoryOf", resourceCulture);
            }
        }
        
        internal static string ThisCommentIs {
            get {
                return ResourceManager.GetString("ThisCommentIs", resourceCulture);
            }
        }
        
        internal static string ThisContentIsTaggedWith {
            get {
                return ResourceManager.GetString("ThisContentIsTaggedWith", resourceCulture);
            }
        }
        
        internal static string Thumbnail {
            get {
                return ResourceManager.GetString("Thumbnail", resourceCulture);
            }
        }
        
        internal static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        internal static string TypeContainerNotSpecified {
            get {
                return ResourceManager.GetString("TypeContainerNotSpecified", resourceCulture);
            }
        }
        
        internal static string TypeYourContentHere {
            get {
                return ResourceManager.GetString("TypeYourContentHere", resourceCulture);
            }
        }
        
        internal static string UnarchivingZip {
            get {
                return ResourceManager.GetString("UnarchivingZip", resourceCulture);
            }
        }
        
        internal static string Uncategorized {
            get {
                return ResourceManager.GetString("Uncategorized", resourceCulture);
            }
        }
        
        internal static string UnhandledExtension {
            get {
                return ResourceManager.GetString("UnhandledExtension", resourceCulture);
            }
        }
        
        internal static string Update {
            get {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }
        
        internal static string Upload {
            get {
                return ResourceManager.GetString("Upload", resourceCulture);
            }
        }
        
        internal static string UploadDate {
            get {
                return ResourceManager.GetString("UploadDate", resourceCulture);
            }
        }
        
        internal static string UploadFailed {
            get {
                return ResourceManager.GetString("UploadFailed", resourceCulture);
            }
        }
        
        internal static string UploadFAQ {
            get {
                return ResourceManager.GetString("UploadFAQ", resourceCulture);
            }
        }
        
        internal static string UploadLabel {
            get {
                return ResourceManager.GetString("UploadLabel", resourceCulture);
            }
        }
        
        internal static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        internal static string VersionDateFormat {
            get {
                return ResourceManager.GetString("VersionDateFormat", resourceCulture);
            }
        }
        
        internal static string ViddlerLoginRefused {
            get {
                return ResourceManager.GetString("ViddlerLoginRefused", resourceCulture);
            }
        }
        
        internal static string ViddlerSynchronizerView_Template_Desc {
            get {
                return ResourceManager.GetString("ViddlerSynchronizerView_Template_Desc", resourceCulture);
            }
        }
        
        internal static string ViddlerVideo {
            get {
                return ResourceManager.GetString("ViddlerVideo", resourceCulture);
            }
        }
        
        internal static string ViddlerVideoDesigner_Template_Desc {
            get {
                return ResourceManager.GetString("ViddlerVideoDesigner_Template_Desc", resourceCulture);
            }
        }
        
        internal static string ViddlerVideoNotFound {
            get {
                return ResourceManager.GetString("ViddlerVideoNotFound", resourceCulture);
            }
        }
        
        internal static string Video {
            get {
                return ResourceManager.GetString("Video", resourceCulture);
            }
        }
        
        internal static string VideoDesigner_Template_Desc {
            get {
                return ResourceManager.GetString("VideoDesigner_Template_Desc", resourceCulture);
            }
        }
        
        internal static string VideoGoBack {
            get {
                return ResourceManager.GetString("VideoGoBack", resourceCulture);
            }
        }
        
        internal static string Videos_GoBack {
            get {
                return ResourceManager.GetString("Videos_GoBack", resourceCulture);
            }
        }
        
        internal static string Videos_NoVideo {
            get {
                return ResourceManager.GetString("Videos_NoVideo", resourceCulture);
            }
        }
        
        internal static string VideosCountLabel {
            get {
                return ResourceManager.GetString("VideosCountLabel", resourceCulture);
            }
        }
        
        internal static string VideosNextPage {
            get {
                return ResourceManager.GetString("VideosNextPage", resourceCulture);
            }
        }
        
        internal static string VideoSynchronizer {
            get {
                return ResourceManager.GetString("VideoSynchronizer", resourceCulture);
            }
        }
        
        internal static string VideoSynchronizer_Desc {
            get {
                return ResourceManager.GetString("VideoSynchronizer_Desc", resourceCulture);
            }
        }
        
        internal static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
        
        internal static string ViewCount {
            get {
                return ResourceManager.GetString("ViewCount", resourceCulture);
            }
        }
        
        internal static string ViewTagsAs {
            get {
                return ResourceManager.GetString("ViewTagsAs", resourceCulture);
            }
        }
        
        internal static string Visible {
            get {
                return ResourceManager.GetString("Visible", resourceCulture);
            }
        }
        
        internal static string WebSite {
            get {
                return ResourceManager.GetString("WebSite", resourceCulture);
            }
        }
        
        internal static string WhichVideosToDisplay {
            get {
                return ResourceManager.GetString("WhichVideosToDisplay", resourceCulture);
            }
        }
        
        internal static string Words {
            get {
                return ResourceManager.GetString("Words", resourceCulture);
            }
        }
        
        internal static string YourTags {
            get {
                return ResourceManager.GetString("YourTags", resourceCulture);
            }
        }
        
        internal static string ZipRealSizeTooBig {
            get {
                return ResourceManager.GetString("ZipRealSizeTooBig", resourceCulture);
            }
        }
    }
}
