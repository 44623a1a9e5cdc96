<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_SchoolYear_SOLLAZO_SchoolYear_dataview" %>
