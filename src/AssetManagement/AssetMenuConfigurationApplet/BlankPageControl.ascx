<%@ Control Inherits="Welririx.AssetManagement.BlankPageControl" %>
