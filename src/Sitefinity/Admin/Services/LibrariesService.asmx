<%@ WebService Language="C#" Class="Telerik.Libraries.Services.LibrariesService, Telerik.Libraries" %>
