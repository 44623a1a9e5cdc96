<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Award_SOLLAZO_Award_Delete" %>
